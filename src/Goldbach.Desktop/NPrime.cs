/*
 * Generates consecutive primes with a segmented odd-only sieve whose state is all static, so each
 * call to NPrime resumes where the previous call stopped. jQ lists the sieving primes, found by
 * trial division on a 6k±1 wheel, and iQ holds for each of them the next odd multiple still to
 * strike. iP serves as the marker array, where index k stands for the odd value ni + 2k. The same
 * iP array also receives each call's output primes at its low indices. The two-argument
 * constructor must size the arrays before NPrime runs, NPrimeDone empties them, and the snapshot
 * pair saves and reloads the sieving tables so a run can resume.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MyNamespace
{
    public class NPrimes
    {
        /// <summary>
        /// Empties the shared arrays through NPrimeDone, so NPrime cannot run until the
        /// two-argument constructor has sized them again.
        /// </summary>
        public NPrimes()
        {
            NPrimeDone();
            mCMaxS = 1000000;
            maxT = 2.750159E6;
            maxT = maxT * maxT;
            jLimM = 0;
            first = true;
        }
        public NPrimes(int iJLim, int iQSize)
        //Constructor
        {
            first = true;
            //Limit
            jLim = (iJLim + 1);
            jjLim = jLim;
            // The caller's limit is kept for ReadSnapShotNP, which accepts a snapshot only when
            // its saved j equals it.
            jLimM = iJLim;
            //Memory for arrays
            iP = new double[jLim + 1];
            qSize = iQSize;
            // iQ and jQ get indices 0..qSize with 0 unused, which caps how many sieving primes ij
            // can reach.
            iQ = new double[qSize + 1];
            jQ = new int[qSize + 1];
        }
        public static void NPrimeDone()
        //Clear arrays and release memory
        {
            iP = new double[0];
            iQ = new double[0];
            jQ = new int[0];
            jLim = 0;
            jjLim = 0.0;
            jLimM = 0;
            first = true;
        }
        /// <summary>
        /// The scalar line starts with a space; the iP markers are not written, so a snapshot can
        /// only be reloaded if it was taken at a segment end.
        /// </summary>
        public static void WriteSnapShotNP(StreamWriter writeSSFile)
        //Print NPrime variables for snapshot
        {
            int i;
            writeSSFile.WriteLine("NPrime Function SnapShot: ij; ik; inc; j; nj; ni; njD");
            writeSSFile.WriteLine(" " + ij + " " + ik + " " + inc + " " + j + " " + nj + " " + ni + " " + njD);
            for (i = 1; i <= ij; i++)
            {
                writeSSFile.WriteLine(i + " " + iQ[i] + " " + jQ[i]);
            }
        }
        public static bool ReadSnapShotNP(StreamReader readSSFile)
        //Read NPrime variables from snapshot
        {
            string st;
            string[] parts;
            char[] delimChars = { ' ' };
            int i, ii;
            st = readSSFile.ReadLine();
            Global.PLn(st);
            st = readSSFile.ReadLine();
            // The leading space of the scalar line is why it goes through DeleteExtraDelimiters
            // before Split, while the rows are split directly.
            st = Global.DeleteExtraDelimiters(st);
            parts = st.Split(delimChars);
            ij = System.Convert.ToInt32(parts[0]);
            ik = System.Convert.ToInt32(parts[1]);
            inc = System.Convert.ToInt32(parts[2]);
            j = System.Convert.ToInt32(parts[3]);
            nj = System.Convert.ToInt32(parts[4]);
            ni = System.Convert.ToDouble(parts[5]);
            njD = System.Convert.ToDouble(parts[6]);
            Global.PLn(" " + ij + " " + ik + " " + inc + " " + j + " " + nj + " " + ni + " " + njD);
            i = 1;
            while (i <= ij)
            {
                st = readSSFile.ReadLine();
                parts = st.Split(delimChars);
                ii = System.Convert.ToInt32(parts[0]);
                iQ[i] = System.Convert.ToDouble(parts[1]);
                jQ[i] = System.Convert.ToInt32(parts[2]);
                if ((i == 1) || (i == ij)) Global.PLn(ii + " " + iQ[i] + " " + jQ[i]);
                if (i == 1) Global.PLn(" . . .");
                i = i + 1;
            }
            // With the sentinel restored and j required to equal jLimM, the next scan steps from
            // jLimM straight to jLim and re-sieves at once, so the unsaved markers are never read.
            iP[jLim] = 0.0;
            if (j != jLimM)
            {
                Global.PLn("");
                Global.PLn("   <><><><><> SnapShot File Has Wrong j Value <><><><><>");
                Global.PLn("SnapShot j = " + j + ", Should be " + jLimM);
                Global.PLn("");
                return false;
            }
            else return true;
        }
        static public int NPrime(int mC)
        {
            return NPrime(mC, false);
        }
        /// <summary>
        /// nC restarts at 0 on each call, so iP[1..mC] receives the next mC primes after those of
        /// the previous call, with 2 as the first one on the first call; the value returned is ij,
        /// the count of sieving primes, not a prime.
        /// </summary>
        static public int NPrime(int mC, bool flagOnlyATest)
        //Compute til nC = mC; counts mC from last time invoked
        {
            int i, nC, b;
            bool sieve = false;
            bool isPrime;

            // To get prime error message box if invoked with a prime
            if (flagOnlyATest) iQ[qSize + 1] = 0.0;
            //
            nC = 0;
            if (first)
            {
                // A first call with mC below 2 returns 0 and leaves first set, so the next call
                // still seeds the tables.
                if (mC < 2) return 0;
                first = false;
                for (i = 1; i <= qSize; i++)
                {
                    iQ[i] = 0.0;
                    jQ[i] = 0;
                }
                // Seeds 2 as output prime 1 and 2, 3, 5 as sieving primes with 9 and 25 as pending
                // multiples; iQ[1] holds not a multiple but the start value of the next segment, 3
                // here, and because the wheel skips multiples of 2 and 3 only jQ[3] onward serve
                // as trial divisors.
                iP[1] = 2.0;
                jQ[1] = 2;
                inc = ik = 2;
                jQ[2] = ij = 3;
                jQ[3] = nj = 5;
                iQ[1] = 3.0;
                iQ[2] = 9.0;
                iQ[3] = 25.0;
                nC = 1;
                sieve = true;
            }
            while (true)
            {
                if (sieve)
                {
                    sieve = false;
                    //Set markers for all primes 2 <= iP[i] < jLim, all i
                    j = nC + 1;
                    // Maps index nC + 1 onto the pending start value, then moves iQ[1] to the
                    // value of index jLim; on the first pass nC = 1 gives ni = 3 - 4 = -1, so
                    // index 2 stands for 3.
                    ni = iQ[1] - j - j;
                    iQ[1] = ni + jjLim + jjLim;
                    for (i = j; i <= jLim; i++) iP[i] = 0.0;
                    while (iQ[ij] < iQ[1])
                    {
                        //Get next prime = (inc*nj+py)/6
                        do
                        {
                            // Steps of 2 and 4 from 5 visit 7, 11, 13, 17, 19, 23, 25, ..., the
                            // numbers of form 6k±1.
                            nj = nj + inc;
                            inc = 6 - inc;
                            //Check for crossing a square value in iQ[]
                            j = jQ[ik + 1];
                            // A prime joins the trial divisors once its square is at most nj; e.g.
                            // at nj = 25, ik becomes 3 and 5 rejects 25.
                            if (j * j <= nj) ik = ik + 1;
                            //For a new square bottom, check all divisors for primality
                            isPrime = true;
                            j = 3;
                            while (j <= ik)
                            {
                                if (nj % jQ[j] == 0)
                                {
                                    isPrime = false;
                                    break;
                                }
                                j = j + 1;
                            }
                        } while (!isPrime);
                        //End of main body,1..ik primes prime; accept nj as prime
                        ij = ij + 1;
                        jQ[ij] = nj;
                        njD = nj;
                        iQ[ij] = njD * njD;
                    }
                    // Walks down from ij - 1, skipping the newest prime, whose square lies at or
                    // past the segment end; a prime whose pending multiple falls inside the
                    // segment marks every p-th index from there (its odd multiples, since one
                    // index is 2 in value), then stores its first multiple beyond the segment.
                    i = ij;
                    while (true)
                    {
                        i = i - 1;
                        jj = System.Math.Floor((iQ[i] - ni) / 2);
                        // For i == 1 this test always fails because iQ[1] maps exactly to index
                        // jLim, so i == 1 ends the walk.
                        if (jj < jjLim)
                        //Intersect prime sieve
                        {
                            j = ((int)jj);
                            b = jQ[i];
                            do
                            {
                                iP[j] = b;
                                j = j + b;
                            } while (j < jLim);
                            iQ[i] = ni + j + j;
                        }
                        else if (i == 1) break;
                    }
                    j = nC;
                }
                // Nonzero entries are strike marks; zero means a prime or the sentinel at jLim.
                do
                {
                    j = j + 1;
                } while (iP[j] != 0.0);
                if (j == jLim)
                {
                    sieve = true;
                    continue;
                }
                //Done sieving; set markers to next nC value
                nC = nC + 1;
                // nC never exceeds j, so output is written only at indices the scan has already
                // passed.
                iP[nC] = ni + j + j;
                //Let Windows messages get through
                if (nC % 5000 == 0) Application.DoEvents();
                //Check exit conditions
                if (nC == mC) return ij;
            }
        }


        /// <summary>
        /// Cursor state kept between calls: ij sieving primes held, ik the highest trial-divisor
        /// index, inc the wheel step, j the scan index and nj the last candidate.
        /// </summary>
        private static int ij, ik, inc, j, nj;
        /// <summary>
        /// ni is the value offset of the current segment; njD is nj as a double for squaring.
        /// </summary>
        private static double jj, ni, njD, maxT;
        private static int qSize;
        /// <summary>
        /// Stays true until NPrime has seeded the tables.
        /// </summary>
        public static bool first;
        public static int jLim;
        public static double jjLim;
        public static int jLimM;
        public static double[] iQ;
        public static int[] jQ;
        public static double[] iP;
        public static int mCMaxS;
    } //End of class NPrimes
}
