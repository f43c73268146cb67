/*
 * Checks NPrimes in two ways. The first compares the primes it lists with trial division. The
 * second writes a snapshot with WriteSnapShotNP and reads it back with ReadSnapShotNP into equal
 * iQ and jQ arrays. Each test constructs NPrimes twice before NPrime(500), because the prime
 * tables are static and shared between tests.
 */
using System.IO;
using Xunit;

namespace MyNamespace
{
    public class NPrimeTests
    {
        [Fact]
        public void NPrimeGivesThePrimesAcrossSievePasses()
        {
            // 500 primes go past 2 * jLim: the sieve runs more than one pass
            new NPrimes();
            new NPrimes(500, 100);
            NPrimes.NPrime(500);
            int p = 1;
            for (int i = 1; i <= 500; i++)
            {
                // p starts at 1 and each do-while moves it to the next prime, so pass i = 1 gives
                // 2. This checks that iP counts from index 1, with iP[1] = 2, iP[2] = 3 and so on.
                do p++; while (!IsPrime(p));
                Assert.Equal(p, NPrimes.iP[i]);
            }
        }

        [Fact]
        public void ReadSnapShotNPReadsWhatWriteSnapShotNPWrote()
        {
            new NPrimes();
            new NPrimes(500, 100);
            NPrimes.NPrime(500);
            // Clones are kept so the arrays after the read are compared with copies and not with
            // the same objects.
            double[] iQ = (double[])NPrimes.iQ.Clone();
            int[] jQ = (int[])NPrimes.jQ.Clone();
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            NPrimes.WriteSnapShotNP(writer);
            writer.Flush();
            new NPrimes(500, 100);
            Global.runTextOut = new System.Windows.Forms.RichTextBox();
            Assert.True(NPrimes.ReadSnapShotNP(new StreamReader(new MemoryStream(stream.ToArray()))));
            Assert.Equal(iQ, NPrimes.iQ);
            Assert.Equal(jQ, NPrimes.jQ);
        }

        private static bool IsPrime(int p)
        {
            for (int d = 2; d * d <= p; d++) if (p % d == 0) return false;
            return true;
        }
    }
}
