/*
 * Keeps one seed and key in static fields shared by the whole process. SetParameters sets them and
 * both transforms use them, all under the same lock, so a transform never sees a half-updated key.
 * Before its rounds, each pair of 32-bit words is XORed with the previous output block, starting
 * from the seed and its complement, so identical plaintext blocks encrypt differently. Decryption
 * runs the rounds backwards and then XORs with the previous ciphertext block to undo the chaining.
 */
using System;

namespace CALVERENCommon.Encryption
{
    //==============================================================================
    // Block cipher for the encrypted flash sectors: XTEA (32 cycles) over 64-bit
    // blocks, chained from a seed. SetParameters sets the seed and the 128-bit
    // key; DoDecryption undoes DoEncryption with the same parameters.
    //==============================================================================
    public static class CEncryption
    {
        /// <summary>
        /// The XTEA round constant. Adding it Cycles times also gives the starting sum for
        /// decryption.
        /// </summary>
        private const uint Delta = 0x9E3779B9;
        private const int Cycles = 32;

        private static uint muSeed;
        private static uint[] muKey = new uint[4];
        private static readonly object padlock = new object();

        public static void SetParameters(uint u32Seed, uint[] u32Key)
        {
            lock (padlock)
            {
                muSeed = u32Seed;
                // The key array is cloned, so later changes to the caller's array do not alter the
                // stored key.
                muKey = (uint[])u32Key.Clone();
            }
        }

        //===========================================================================
        // Encrypt the first u16LengthBytes bytes (whole 8-byte blocks) in place
        //===========================================================================
        public static void DoEncryption(ref uint[] u32Data, ushort u16LengthBytes)
        {
            lock (padlock)
            {
                // The chain starts from the seed and its bitwise complement for every call, so
                // each call is independent of earlier ones.
                uint chain0 = muSeed, chain1 = ~muSeed;
                // Works on word pairs: a length of 16 bytes gives 4 words, so i takes 0 and 2 and
                // two blocks are processed. The loop also stops before running past the end of the
                // array.
                for (int i = 0; i + 1 < u32Data.Length && i < u16LengthBytes / 4; i += 2)
                {
                    // The plaintext is XORed with the chain before the rounds, and sum restarts at
                    // 0 for every block.
                    uint v0 = u32Data[i] ^ chain0, v1 = u32Data[i + 1] ^ chain1, sum = 0;
                    for (int n = 0; n < Cycles; n++)
                    {
                        v0 += (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + muKey[sum & 3]);
                        sum += Delta;
                        v1 += (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + muKey[(sum >> 11) & 3]);
                    }
                    // The ciphertext becomes the chain value for the next block, so each block
                    // depends on all the blocks before it.
                    u32Data[i] = chain0 = v0;
                    u32Data[i + 1] = chain1 = v1;
                }
            }
        }

        //===========================================================================
        // Decrypt the first u16LengthBytes bytes (whole 8-byte blocks) in place
        //===========================================================================
        public static void DoDecryption(ref uint[] u32Data, ushort u16LengthBytes)
        {
            lock (padlock)
            {
                uint chain0 = muSeed, chain1 = ~muSeed;
                for (int i = 0; i + 1 < u32Data.Length && i < u16LengthBytes / 4; i += 2)
                {
                    // The sum starts at Delta × 32, the value encryption ends with, taken modulo
                    // 2^32 (hence unchecked). The two half-rounds then run in reverse order.
                    uint v0 = u32Data[i], v1 = u32Data[i + 1], sum = unchecked(Delta * Cycles);
                    for (int n = 0; n < Cycles; n++)
                    {
                        v1 -= (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + muKey[(sum >> 11) & 3]);
                        sum -= Delta;
                        v0 -= (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + muKey[sum & 3]);
                    }
                    // The chain XOR is undone after the rounds, mirroring encryption, where it is
                    // applied before them.
                    v0 ^= chain0;
                    v1 ^= chain1;
                    // The chain is taken from the ciphertext before this block's words are
                    // overwritten. Reversing these steps would chain from plaintext and corrupt
                    // every later block.
                    chain0 = u32Data[i];
                    chain1 = u32Data[i + 1];
                    u32Data[i] = v0;
                    u32Data[i + 1] = v1;
                }
            }
        }
    }
}
