/*
 * Unpacks a byte payload from a stream whose fourth byte, once complemented, holds flags: bit 0x02
 * means the payload is DES-decrypted with an IV and key stored in the stream, and bit 0x08 means
 * the result is then inflated with Deflate. DecodeCore does the work. Decode goes through
 * DecodeLocked, which serialises callers on SyncRoot because both stages write into two shared
 * static MemoryStreams. If taking the lock raises HostProtectionException, Decode makes an
 * unlocked call instead. When no flag is set, the remaining bytes are returned unchanged.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Linq;
using System.Management;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;  

namespace A
{
	class ResourceDecoder
	{
		/// <summary>
		/// Guards DecryptBuffer and InflateBuffer, which every DecodeCore call rewinds, empties and
		/// refills, so two concurrent decodes would overwrite each other's data.
		/// </summary>
		static private readonly object SyncRoot;

		static ResourceDecoder()
		{
DecryptBuffer            = null;
InflateBuffer        = null;
// Int32.MaxValue and Int32.MinValue act as markers meaning the buffer capacity should come from
// the input size rather than from a fixed value.
DecryptCapacity        = Int32.MaxValue;
InflateCapacity        = Int32.MinValue;
DecryptBuffer            = new MemoryStream((int)0);
InflateBuffer        = new MemoryStream((int)0);
SyncRoot             = new object();
		}

		/// <summary>
		/// Returns the assembly's public key token as 8 bytes in the order they appear in its full
		/// name. Returns null when the name has no token, the token is "null", or parsing fails.
		/// </summary>
		static Byte[] GetPublicKeyToken (Assembly assembly)
		{
			try
			{
				String fullName = assembly.FullName;
				int index = fullName.IndexOf("PublicKeyToken=");
				if (index < 0)
				{
					index = fullName.IndexOf("publickeytoken=");
				}
				if (index < 0)
				{
					return null;
				}
				// Skips the 15 characters of "PublicKeyToken=" so index points at the first hex
				// digit.
				index += 15;
				if (fullName[index] == 'n' || fullName[index] == 'N')
				{
					return null;
				}
				String tokenText = fullName.Substring(index, 16);
				Int64 tokenValue = Int64.Parse(tokenText, NumberStyles.HexNumber);
				byte[] tokenBytes = BitConverter.GetBytes(tokenValue);
				// On a little-endian machine BitConverter yields the low byte first, so reversing
				// restores text order: "0123456789abcdef" becomes 01 23 45 67 89 AB CD EF.
				Array.Reverse(tokenBytes);
				return tokenBytes;
			}
			catch { }
			return null;
		}

		static internal byte[] DecodeLocked(Stream input)
		{
			byte[] result;
			lock (SyncRoot)
			{
				result = DecodeCore(97L, input);
			}
			return result;
		}

		/// <summary>
		/// seed is not passed on; every path decodes with the same fixed value.
		/// </summary>
		static internal byte[] Decode(
			long seed, Stream input)
		{
			try
			{
				return DecodeLocked(input);
			}
			catch (HostProtectionException)
			{
				// Decodes without the lock, so on this path the static buffers are shared with no
				// serialisation.
				return DecodeCore(97L, input);
			}
		}

		static internal byte[] DecodeCore(
			long seed, Stream input)
		{
			Stream source = input;
			MemoryStream output = null;

			// Skips three header bytes; their values are not used.
			for (int i = 1; i < 4; i++)
			{
				int header = input.ReadByte();
			}
			UInt16 flags = (UInt16)input.ReadByte();
			// The flag byte is stored complemented: a stored 0xF5 becomes 0xFF0A here, which has
			// both 0x0002 and 0x0008 set. At end of stream ReadByte gives -1, which complements to
			// 0, so no stage runs.
			flags = (UInt16)~flags;

			if ((flags & 0x0002) != 0)
			{
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				Byte[] iv = new Byte[8];
				Int32 ivRead =
					input.Read(iv, 0, 8);
				des.IV = iv;
				Byte[] key = new Byte[8];
				Int32 keyRead =
					input.Read(key, 0, 8);
				// If all 8 stored key bytes are zero, the key is taken from the executing
				// assembly's public key token instead.
				Boolean keyIsEmpty = true;
				for (Int32 k = 0; k < 8; ++k)
				{
					if (key[k] != 0)
					{
						keyIsEmpty = false;
						break;
					}
				}
				if (keyIsEmpty)
				{
					key =
						GetPublicKeyToken(Assembly.GetExecutingAssembly());
				}
				des.Key = key;
				if (DecryptBuffer == null)
				{
					if (DecryptCapacity == Int32.MaxValue)
					{
						DecryptBuffer.
							Capacity = (int)input.Length;
					}
					else
					{
						DecryptBuffer.
							Capacity = DecryptCapacity;
					}
				}
				DecryptBuffer.Position = 0;
				DecryptBuffer.SetLength(0);
				{
					ICryptoTransform decryptor = des.CreateDecryptor();
					Int32 inputBlockSize =
						decryptor.InputBlockSize;
					Int32 outputBlockSize =
						decryptor.OutputBlockSize;
					Byte[] outputBlock = new Byte[decryptor.OutputBlockSize];
					Byte[] inputBlock = new Byte[decryptor.InputBlockSize];
					Int64 position = input.Position;
					Int32 written;
					// The strict less-than keeps the last block, full or partial, for
					// TransformFinalBlock, which strips padding. Example: after the 20-byte
					// header, IV and key, with input length 36, one block goes through
					// TransformBlock and the last 8 bytes go through the final call.
					while (position + inputBlockSize < input.Length)
					{
						Int32 blockRead = 
							input.Read(inputBlock, 0, inputBlockSize);
						written 
							= decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
						DecryptBuffer.Write(outputBlock, 0, written);
						position += inputBlockSize;
					}

					Int32 finalRead = input.Read(inputBlock, 0, (int)(input.Length - position));
					Byte[] finalBlock = 
						decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
					DecryptBuffer.Write(finalBlock, 0, finalBlock.Length);

					// The decrypted data becomes the input to the inflate stage and is rewound so
					// it is read from the start.
					source = DecryptBuffer;
					source.Position = 0;
					output = DecryptBuffer;
				}
			}

			if ((flags & 0x0008) != 0)
			{
				if (InflateBuffer == null)
				{
					if (InflateCapacity == Int32.MinValue)
					{
						InflateBuffer.Capacity =
							(int)source.Length * 2;
					}
					else
					{
						InflateBuffer.
							Capacity = InflateCapacity;
					}
				}
				InflateBuffer.Position = 0;
				InflateBuffer.SetLength(0);

				DeflateStream inflater = 
					new DeflateStream(source, CompressionMode.Decompress);
				{
					const Int32 ChunkSize = 1000;
					Byte[] chunk = new Byte[ChunkSize];
					Int32 bytesRead;
					do
					{
						bytesRead =
							inflater.Read(
								chunk, 0, ChunkSize);
						if (bytesRead > 0)
						{
							InflateBuffer.Write(
								chunk, 0, bytesRead);
						}
					}
					while (bytesRead >= ChunkSize);
					output = InflateBuffer;
				}
			}

			if (output != null)
			{
				return output.ToArray();
			}

			// With no flag set, the payload after the four header bytes is returned as it is.
			Byte[] remainder = 
				new Byte[input.Length - input.Position];
			Int32 remainderRead =
				input.Read(remainder, 0, remainder.Length);
			return remainder;
		}

		private static readonly MemoryStream DecryptBuffer;
		private static readonly MemoryStream InflateBuffer;
		private static readonly Int32 DecryptCapacity;
		private static readonly Int32 InflateCapacity;
	}
}
