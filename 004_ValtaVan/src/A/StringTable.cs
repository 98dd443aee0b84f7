/*
 * Loads one byte table from an embedded resource when the type is first used, then returns strings
 * from it by byte offset; each entry is a length prefix followed by UTF-16 bytes, and every result
 * is interned.
 */
using System;
using System.Text;

namespace A
{
    internal class StringTable
    {
        #region Variables

        internal static readonly byte[] data;

        #endregion

        #region Constructor

        static StringTable()
        {
            if (data == null)
            {
                // The manifest resource name is kept Base64-encoded and is decoded as UTF-8 before
                // the lookup.
                string resourceName = "UENNIE1hbmFnZXIk";
                
                byte[] bytes = Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);

                // The resource stream and the constant 97 go to a helper, and the array it returns
                // becomes the shared table.
                data = c925aa970e56970f2fd0ff9648df12817.c7badcc6123ca0ff432f1fafa19ad1c70(
                97L, stream);
            }
        }

        public StringTable()
        {
        }

        #endregion

        #region Methods

        internal static string GetString(int offset)
        {
            int index = 0;
 
            // The top bits of the prefix set its size: 0 gives one byte (0–127), 10 gives two
            // bytes (14 bits), and 11 gives four bytes (30 bits); for example, 0x81 0x04 yields
            // 260.
            if ((data[offset] & 128) == 0)
            {
                index = data[offset];
                offset++;
            }
            else if ((data[offset] & 64) == 0)
            {
                index = (data[offset] & ~128) << 8;
                index |= data[offset + 1];
                offset += 2;
            }
            else
            {
                index = (data[offset] & ~192) << 24;
                index |= data[offset + 1] << 16;
                index |= data[offset + 2] << 8;
                index |= data[offset + 3];
                offset += 4;
            }
 
            if (index < 1)
            {
                return string.Empty;
            }

            // The length counts bytes, so 260 bytes decode to 130 UTF-16 characters.
            string text = System.Text.Encoding.Unicode.GetString(data, offset, index);

            return string.Intern(text);
        }

        #endregion
    }
}
