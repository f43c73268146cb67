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
                do p++; while (!IsPrime(p));
                Assert.Equal(p, NPrimes.iP[i]);
            }
        }

        private static bool IsPrime(int p)
        {
            for (int d = 2; d * d <= p; d++) if (p % d == 0) return false;
            return true;
        }
    }
}
