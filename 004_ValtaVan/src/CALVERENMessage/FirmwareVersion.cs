/*
 * Holds a product name and a set of unsigned version numbers for one device, filled either through
 * the plain property setters or by Read from an XML version file. The constructor calls Clear, so
 * a new object starts with an empty name and every number at zero. Read sets the properties one at
 * a time from matching elements and logs any failure instead of throwing it. The CRC, word length
 * and reserved values have no XML source in Read and change only through Clear or their setters.
 */
using System;
using System.Xml;

namespace ValtaVan.CALVERENMessage
{
	/// @brief Firmware version information of the device.
	public class FirmwareVersion
	{
		/**	@name private members
		 * 
		*/
		///@{
		private String m_szProduct;
		private uint m_uOverallVersion;
		private uint m_uUsb1Version;
		private uint m_uUsb2Version;
		private uint m_uUsb2Crc;
		private uint m_uUsb2WordLength;
		private uint m_uBootloaderVersion;
		private uint m_uReservedVersion;
		private uint m_uPrd3MobileAppVersion;
		private uint m_uPrd2Rd8k1AppVersion;
		private uint m_uPrd1PcmAppVersion;
		private uint m_uBleVersion;
		///@}



		/**@fn FirmwareVersion()
		 * constructor
		 * Calls the Clear method.
		 */
		public FirmwareVersion()
		{
			// A fresh object reads as an empty product with zero versions until Read or a setter
			// changes it.
			Clear();
		}

		/**@fn void Clear()
		 * 
		 * Clear the product name to empty and all the version values to 0.
		*/
		public void Clear()
		{
			this.m_szProduct = String.Empty;
			this.m_uOverallVersion = 0;
			this.m_uUsb1Version = 0;
			this.m_uUsb2Version = 0;
			this.m_uUsb2Crc = 0;
			this.m_uUsb2WordLength = 0;
			this.m_uBootloaderVersion = 0;
			this.m_uReservedVersion = 0;
			this.m_uBleVersion = 0;
			this.m_uPrd3MobileAppVersion = 0;
			this.m_uPrd2Rd8k1AppVersion = 0;
			this.m_uPrd1PcmAppVersion = 0;
		}

		/**@fn void Read(String szVersionXML)
		 * 
		 * Read the version values from the given XML file.
		*/
		public void Read(String szVersionXML)
		{
			// Read never calls Clear, so when an exception stops it partway, fields set before the
			// failing step keep their new values and the rest keep whatever they held before.
			try
			{
				using (System.IO.FileStream filestream = new System.IO.FileStream(szVersionXML, System.IO.FileMode.Open,
												  System.IO.FileAccess.Read))
				{
					System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
					// A document that contains a DOCTYPE makes the reader throw, and the null
					// resolver means no external resource is fetched while parsing.
					settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
					settings.XmlResolver = null;
					System.Xml.XPath.XPathDocument doc = new System.Xml.XPath.XPathDocument(System.Xml.XmlReader.Create(filestream, settings));
					System.Xml.XPath.XPathNavigator nav = doc.CreateNavigator();

					// The // path matches the first Version element anywhere in the document; if a
					// node is missing, SelectSingleNode returns null and reading Value throws,
					// which the catch below logs.
					Product = nav.SelectSingleNode("//Version/Product").Value;
					// Each value is parsed as a 32-bit unsigned integer: "42" gives 42, while "-1"
					// or "4294967296" throws an overflow error and "1.5" throws a format error.
					// The XPath element names are case-sensitive and differ from the property
					// names, such as OverAllVersion here.
					OverallVersion = Convert.ToUInt32(nav.SelectSingleNode("//Version/OverAllVersion").Value);
					USB1Version = Convert.ToUInt32(nav.SelectSingleNode("//Version/USB1Version").Value);
					USB2Version = Convert.ToUInt32(nav.SelectSingleNode("//Version/USB2Version").Value);
					BootloaderVersion = Convert.ToUInt32(nav.SelectSingleNode("//Version/BootLoaderVersion").Value);
					PRD2_RD8K1_App_Version = Convert.ToUInt32(nav.SelectSingleNode("//Version/RD8K1_App_Version").Value);
					PRD3_Mobile_App_Version = Convert.ToUInt32(nav.SelectSingleNode("//Version/PRD3_App_Version").Value);
					PRD1_PCM_App_Version = Convert.ToUInt32(nav.SelectSingleNode("//Version/PRD1_App_Version").Value);
					Ble_Version = Convert.ToUInt32(nav.SelectSingleNode("//Version/BLE_Version").Value);
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so a caller can only detect a failed
				// read by checking the values afterwards.
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("PCM Receipient ID Read function exception:", ex);
			}
		}

		#region Properties
		/// <summary>
		/// Every property reads and writes its backing field directly, with no validation.
		/// </summary>
		public String Product
		{
			get
			{
				return this.m_szProduct;
			}
			set
			{
				this.m_szProduct = value;
			}
		}

		public uint OverallVersion
		{
			get
			{
				return this.m_uOverallVersion;
			}
			set
			{
				this.m_uOverallVersion = value;
			}
		}

		public uint USB1Version
		{
			get
			{
				return this.m_uUsb1Version;
			}
			set
			{
				this.m_uUsb1Version = value;
			}
		}

		public uint USB2Version
		{
			get
			{
				return this.m_uUsb2Version;
			}
			set
			{
				this.m_uUsb2Version = value;
			}
		}

		public uint USB2Crc
		{
			get
			{
				return this.m_uUsb2Crc;
			}
			set
			{
				this.m_uUsb2Crc = value;
			}
		}

		public uint USB2WordLength
		{
			get
			{
				return this.m_uUsb2WordLength;
			}
			set
			{
				this.m_uUsb2WordLength = value;
			}
		}

		public uint BootloaderVersion
		{
			get
			{
				return this.m_uBootloaderVersion;
			}
			set
			{
				this.m_uBootloaderVersion = value;
			}
		}

		public uint ReservedVersion
		{
			get
			{
				return this.m_uReservedVersion;
			}
			set
			{
				this.m_uReservedVersion = value;
			}
		}

		public uint PRD3_Mobile_App_Version
		{
			get
			{
				return this.m_uPrd3MobileAppVersion;
			}
			set
			{
				this.m_uPrd3MobileAppVersion = value;
			}
		}

		public uint PRD2_RD8K1_App_Version
		{
			get
			{
				return this.m_uPrd2Rd8k1AppVersion;
			}
			set
			{
				this.m_uPrd2Rd8k1AppVersion = value;
			}
		}

		public uint PRD1_PCM_App_Version
		{
			get
			{
				return this.m_uPrd1PcmAppVersion;
			}
			set
			{
				this.m_uPrd1PcmAppVersion = value;
			}
		}

		public uint Ble_Version
		{
			get
			{
				return this.m_uBleVersion;
			}
			set
			{
				this.m_uBleVersion = value;
			}
		}
		#endregion
	}
}
