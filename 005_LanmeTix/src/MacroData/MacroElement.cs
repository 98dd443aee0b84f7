/*
 * Holds one macro's name and file as two strings, both readable and writable through properties.
 */
using SyteVik;

namespace LanmeTix.MacroData
{
	/// <summary>
	/// A macro identified by its name and file.
	/// </summary>
	public class MacroElement
	{
		private string name;
		private string file;

		/// <summary>
		/// Both start as empty strings, so neither is null until it is set.
		/// </summary>
		public MacroElement()
		{
			name = string.Empty;
			file = string.Empty;
		}

		public MacroElement(string szName, string szFile)
		{
			name = szName;
			file = szFile;
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string File
		{
			get
			{
				return file;
			}
			set
			{
				file = value;
			}
		}
	}
}
