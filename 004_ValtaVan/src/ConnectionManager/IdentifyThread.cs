/*
 * Runs once per device connection on a worker thread to identify the attached unit and load its
 * settings into the ProductTypeInfo singleton for other threads to use. Run works through a fixed
 * order of steps: battery test, factory configuration, serial number, real time clock, calibration
 * data, memory initialisation, logging marker reads and EEPROM settings reads. Each blocking
 * failure posts localised messages to SytemMessageData and returns early. The private Read helpers
 * send EEPROM or USB requests and unpack words into settings objects that Run then assigns;
 * checksum mismatches are only written to the console. A pair of ManualResetEvents lets another
 * thread stop the sequence at set checkpoints, and the form is notified through
 * mIdentifyThreadFinished whenever Run exits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.CALVERENData;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.USBInterface;
using CALVERENCommon.WebServiceInterface;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENMessage;
using ValtaVan.CALVERENThread;
using ValtaVan.SystemMessageData;
using CustomFrequency = ValtaVan.CALVERENThread.CustomFrequency;

namespace ValtaVan.ConnectionManager
{

	/// <summary>
	/// Holds only the stop events and the form handed in by its creator; every result Run produces
	/// is written to shared singletons rather than to this object.
	/// </summary>
	public class IdentifyThread
	{
		/// <summary>
		/// Set by another thread to ask Run to stop; ThreadInterrupted polls it without blocking at
		/// the checkpoints in Run.
		/// </summary>
		private ManualResetEvent mEventStop;
		/// <summary>
		/// Signalled by ThreadInterrupted when it sees the stop request, just before Run returns.
		/// </summary>
		private ManualResetEvent mEventStopped;
		/// <summary>
		/// Form whose mIdentifyThreadFinished delegate is invoked on its UI thread, once after the
		/// config file is read and again from the finally block in Run.
		/// </summary>
		private ValtaVanForm mForm;

		/// <summary>
		/// Only stores the shared events and the form; no device traffic happens until Run is
		/// called.
		/// </summary>
		public IdentifyThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, ValtaVanForm form)
		{
			this.mEventStop = eventStop;
			this.mEventStopped = eventStopped;
			this.mForm = form;
		}

		/// <summary>
		/// Thread that will communicate to PCM to get important details for when other threads need it.
		/// Product Type, Firmware Versions, Calibration Dates, Custom Frequencies, Global Modes, Menu Configuration, etc.
		/// </summary>
		public void Run()
		{
			// Every early return below still passes through the finally block, so the form is
			// notified on both failure and success; unexpected exceptions are logged instead of
			// escaping the thread.
			try
			{
				// Reset Connected State
				ProductTypeInfo.Instance.InitConnectedState();
				// One status code is reused by each device call, and any nonzero value counts as
				// failure.
				int error = 0;

				// No PCM Connectd
				if (ProductTypeInfo.Instance.ProductType == ProductType.eProductType.None)
				{
					// ProductTypeInfo's own text is shown, so the user sees what was detected
					// before the thread stops.
					SytemMessageData.Instance.Text(String.Format("'{0}'", ProductTypeInfo.Instance.ToString()), SytemMessageData.Message.Information);
					return;
				}

				// Identify Product
				string lText = LanguageData.Instance.GetTagFromName("PRODUCT_IDENTIFICATION_STRING", "PCM Identified: ");
				SytemMessageData.Instance.Text(lText, SytemMessageData.Message.Information);
				Thread.Sleep(2000);
				
				// Battery Test
				bool battery_good = USBMessage.BatteryTest(false, ref error);

				// A communication error during the battery test is reported separately from a
				// failed test, and both stop the sequence.
				if (error != 0)
				{
					lText = LanguageData.Instance.GetTagFromName("READ_BATTERY_LEVEL_ERROR_STRING", "Error reading battery level...");
					SytemMessageData.Instance.Text(lText, SytemMessageData.Message.Warning);
					lText = LanguageData.Instance.GetTagFromName("READ_BATTERY_LEVEL_READ_AGAIN_STRING", "Please close and read again.");
					SytemMessageData.Instance.Text(lText, SytemMessageData.Message.Warning);
					return;
				}

				if (!battery_good)
				{
					string str2 = LanguageData.Instance.GetTagFromName("BATTERY_CHECK_ERROR_STRING", "Your PCM-530 has failed the battery test!");
					string str3 = LanguageData.Instance.GetTagFromName("BATTERY_CHECK_CONTACT_STRING", "Please contact Bellelor Technical Support.");
					SytemMessageData.Instance.Text(str2, SytemMessageData.Message.Warning);
					SytemMessageData.Instance.Text(str3, SytemMessageData.Message.Warning);
					SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);
					return;
				}

				// Read Factory Configuration
				Thread.Sleep(100);
				// The factory configuration sector fills AppHdr, which is converted into the
				// UnitHeader that later steps read for the serial number, product type and feature
				// flags.
				ConfigurationMessage cfgMsg = new ConfigurationMessage();
				ValtaVan.CALVERENData.ConfigurationHeader AppHdr = new ValtaVan.CALVERENData.ConfigurationHeader();
				error = cfgMsg.ReadSector(SectorMessage.Sector.FactoryConfiguration, ref AppHdr);
				if (error != 0)
				{
					string str2 = LanguageData.Instance.GetTagFromName("PRODUCT_INFO_READ_FAILURE", "Unable to read product information!");
					string str3 = LanguageData.Instance.GetTagFromName("PRODUCT_INFO_TRY_AGAIN", "Please close and read again.");
					SytemMessageData.Instance.Text(str2, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Text(str3, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
					return;
				}

				// Copy Unit Header
				ProductTypeInfo.Instance.UnitHeader = AppHdr.ConvertToUnitHeader();
				// An empty serial number stops the run, because later branches choose their reads
				// by matching substrings of it.
				if (string.IsNullOrEmpty(ProductTypeInfo.Instance.UnitHeader.SerialNumber))
				{
					string str2 = LanguageData.Instance.GetTagFromName("SERIAL_NUMBER_READ_FAILURE", "Unable to read Serial Number!");
					string str3 = LanguageData.Instance.GetTagFromName("PRODUCT_INFO_TRY_AGAIN", "Please close and read again.");
					SytemMessageData.Instance.Text(str2, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Text(str3, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
					return;
				}

				// Show Serial Number
				lText = LanguageData.Instance.GetTagFromName("SERIAL_NUMBER_STRING", "Serial Number: ");
				SytemMessageData.Instance.Text(lText + ProductTypeInfo.Instance.UnitHeader.SerialNumber, SytemMessageData.Message.Information);

				// Alert Battery Use with RTC for this unit
				if (ProductTypeInfo.Instance.UnitHeader.MmcsdRtcEnabled == false)
				{
					// Use Rechargable Batteries Warning
					string str2 = LanguageData.Instance.GetTagFromName("USE_RECHARGABLE_BATTERIES_WARNING", "Use Rechargable battery warning");
					string str3 = LanguageData.Instance.GetTagFromName("RECHARGABLE_BATTERY_USE", "For use with a standard battery unit.");
					SytemMessageData.Instance.Text(str2, SytemMessageData.Message.Information);
					SytemMessageData.Instance.Text(str3, SytemMessageData.Message.Warning);
				}

				// Alert Logging not enabled
				if (ProductTypeInfo.Instance.UnitHeader.LogMenuEnabled == false)
				{
					// Log Menu disabled
					string str2 = LanguageData.Instance.GetTagFromName("LOG_MENU_OPTIONS_DISABLED", "Log Menu Options are disabled..");
					string str3 = LanguageData.Instance.GetTagFromName("LOG_MENU_OPTIONS_DISABLED_2", "Makers Logging will not be possible!");
					SytemMessageData.Instance.Text(str2, SytemMessageData.Message.Information);
					SytemMessageData.Instance.Text(str3, SytemMessageData.Message.Warning);
				}

				// Read RTC Time
				TimeDate cDateTime = new TimeDate();
				// The RTC value is stored on ProductTypeInfo before the error check, so it holds
				// whatever ReadRTC left in cDateTime even when the read failed.
				error = CommonMessage.ReadRTC(ref cDateTime);
				ProductTypeInfo.Instance.RTC = cDateTime;
				if (error != 0)
				{
					// Error Reading Real Time Clock
					string str2 = LanguageData.Instance.GetTagFromName("READ_RTC_ERROR_STRING", "Error reading PCM Real Time Clock.");
					string str3 = LanguageData.Instance.GetTagFromName("PRODUCT_INFO_TRY_AGAIN", "Please close and read again.");
					SytemMessageData.Instance.Text(str2, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Text(str3, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
					return;
				}

				// Read Calibration Date
				EcertData cCertDetails = new EcertData();
				// As with the clock, the certificate data is published before its error code is
				// checked.
				error = CommonMessage.ReadCalSafe(ref cCertDetails);
				ProductTypeInfo.Instance.CertData = cCertDetails;
				if (error != 0)
				{
					//No Calibration Data - disable
					string str2 = LanguageData.Instance.GetTagFromName("NO_CALIBRATION_DATA_FOUND", "No Calibration Data Found...");
					string str3 = LanguageData.Instance.GetTagFromName("PRODUCT_INFO_TRY_AGAIN", "Please close and read again.");
					SytemMessageData.Instance.Text(str2, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Text(str3, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
					return;
				}

				// Check RTC
				if (ProductTypeInfo.Instance.CalibrationTypes == CalibrationValidity.eCalibrationValidity.Valid)
				{
					// Check RTC
					SytemMessageData.Instance.Text(LanguageData.Instance.GetTagFromName("CHECKING_RTC_MESSAGE", "Checking Real Time Clock..."), SytemMessageData.Message.Information);
					// CheckRTC runs only when the calibration validity is Valid; for any other
					// validity the clock check is skipped and the run continues.
					error = CommonMessage.CheckRTC();
					if (error != 0)
					{
						// Real Time Clock battery failure
						string lTextA = LanguageData.Instance.GetTagFromName("RTC_BATTERY_ERROR_1", "Real Time Clock Battery,");
						string lTextB = LanguageData.Instance.GetTagFromName("PRODUCT_INFO_TRY_AGAIN", "Please close and read again.");
						SytemMessageData.Instance.Text(lTextA, SytemMessageData.Message.Error);
						SytemMessageData.Instance.Text(lTextB, SytemMessageData.Message.Error);
						SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
						return;
					}
				}
				DateFormat mLabelDateFormatDefault = CALVERENRegistry.Instance.GetDateFormat();
				// CalibrationValidToDate is counted in seconds from the Unix epoch; for example,
				// 86400 gives 1970-01-02. The result is shown in the date format stored in the
				// registry.
				var MRX_BaseTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
				DateTime tempTime = new DateTime();
				tempTime = MRX_BaseTime.Date.AddSeconds(cCertDetails.CalibrationValidToDate);
				var CommonDate = new CALVERENCommon.CommonData.Date(tempTime);
				lText = LanguageData.Instance.GetTagFromName("PRODUCT_CAL_SAFE_VALID_TO", "Calibration Valid To: ");
				SytemMessageData.Instance.Text(lText + CommonDate.ConvertDateToString(mLabelDateFormatDefault), SytemMessageData.Message.Information);

				// Interrupt Monitor Thread
				if (this.ThreadInterrupted())
				{
					return;
				}

				// Sonde Phone Serial Number
				if (ProductTypeInfo.Instance.UnitHeader.SerialNumber.Contains("700"))
				{
					// Serial numbers containing "700" get their device firmware versions and the
					// newest matching local version.txt data loaded. The return values of both
					// calls are ignored, and a stop request is honoured between the two calls.
					this.GetSondePhonNumber("700");
					if (this.ThreadInterrupted())
					{
						return;
					}
					this.GetSondePhoneWifi("700");
				}
				// Interrupt Monitor Thread
				if (this.ThreadInterrupted())
				{
					return;
				}

				// Initialise PCM memory
				EmmcMessage emmc = new EmmcMessage();
				// Memory must be initialised before logging data is read; on failure
				// LoggingData.Status is set false before returning.
				error = emmc.Initialise();
				if (error != 0)
				{
					// Initialise EEPROM Memory
					string lTextA = LanguageData.Instance.GetTagFromName("READ_INITIALISE_ERROR_STRING", "Error initialising PCM memory.");
					string lTextB = LanguageData.Instance.GetTagFromName("PRODUCT_INFO_TRY_AGAIN", "Please close and read again.");
					SytemMessageData.Instance.Text(lTextA, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Text(lTextB, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
					LoggingData.Instance.Status = false;
					return;
				}

				lText = LanguageData.Instance.GetTagFromName("SUCCESS_INITIALISE_EEPROM", "Successfully initialised PCM memory.");
				SytemMessageData.Instance.Text(lText, SytemMessageData.Message.Information);

				// Read Logging Data
				uint StartAddress = 0x3A0000;
				// Each of the two regions is read as 22 sectors of 512 bytes, which is 11264
				// bytes. Markers from the first region go to LoggingMarker, and markers from the
				// second, read with MarkersAdded true, go to LoggingMarkerAdd.
				uint Sectors = 16 + 6;
				error = this.ReadLogDataFromPcm(StartAddress, Sectors);
				StartAddress = 0x610000;
				// Neither returned code gates the steps that follow; each read stores its own
				// parsed markers on ProductTypeInfo.
				error = this.ReadLogDataFromPcm(StartAddress, Sectors, true);

				lText = LanguageData.Instance.GetTagFromName("READ_SETTINGS_PCM_STRING", "Read Settings From PCM: ");
				SytemMessageData.Instance.Text(lText, SytemMessageData.Message.Information);

				// Read Settings from Data File
				CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadConfigFile();

				// Update menu
				mForm.Invoke(mForm.mIdentifyThreadFinished, (object[])null);

				// Convert Menu into settings like colour, display, etc
				MenuConfiguration MenuData = MenuEditorData.Instance.MenuConfiguration.Find(menu => menu.ID == (uint)ProductTypeInfo.Instance.UnitHeader.ProductType);
				// Invoke blocks until the form's handler has run, so the menu update happens
				// before these settings reads. MenuData is the configuration whose ID equals the
				// unit's product type, and its RDMDisplay and Modes values drive what follows.
				MenuEditorData.Instance.MenuSettingValue.RDMDisplay = MenuData.RDMDisplay;
				MenuEditorData.Instance.MenuSettingValue.Name = string.Empty;
				ProductTypeInfo.Instance.ConfigureSettings.ReadLocatorSetting = true;

				//Read Eepromm Modes
				List<uint> temp1 = new List<uint>();
				// Modes is the number of mode enable flags this menu configuration expects to find
				// in EEPROM.
				int modes = MenuData.Modes;
				// When the web service is connected, the flag read is extended by 10. The custom
				// frequency enable flags then follow the mode flags in the same list.
				if (WebServiceInterface.WebServiceConnected == WebServiceInterface.WebServiceConnectedEnum.no)
				{
					// WebService not connected so local connection is used
					this.ReadEprom1408(ref temp1, modes);
				}
				else
				{
					// WebService is connected so need additional 10 modes for custom frequencies
					this.ReadEprom1408(ref temp1, modes + 10);

					// Read Custom Frequency information
					List<uint> temp2 = new List<uint>();
					// Custom frequency values come from their own EEPROM block, while their enable
					// flags are the entries after the first modes flags in temp1.
					this.ReadCustomFrequency2304(ref temp2);
					ProductTypeInfo.Instance.ConfigureSettings.CustomFrequencies.Clear();
					// index1 starts after the mode flags. With modes = 20, the first custom
					// frequency uses temp1[20], the second uses temp1[21], and so on.
					int index1 = modes;
					foreach (uint preferredFrequency in temp2)
					{
						CustomFrequency cf = new CustomFrequency();
						cf.frequency = preferredFrequency;
						cf.enabled = (temp1[index1++] == 1);
						// Flag bits sit in the top of each frequency word: bit 30 or 31 set marks
						// sonde_line, and bit 29 marks cd_enabled. For example, 0x40000000 plus a
						// frequency sets sonde_line only. The stored frequency keeps these bits.
						cf.sonde_line = (preferredFrequency & 0xC0000000) > 0;
						cf.cd_enabled = (preferredFrequency & 0x20000000) > 0;
						ProductTypeInfo.Instance.ConfigureSettings.CustomFrequencies.Add(cf);
					}
				}

				// Store our Modes (This is a calculated value to include 8k-1 modes)
				ProductTypeInfo.Instance.ConfigureSettings.ModeEnabledFlags = temp1;

				// Read EEPROM Markers
				MarkerData data = new MarkerData();
				// The marker, antenna and global mode reads fill local objects, which are then
				// assigned to ConfigureSettings.
				ReadEpromMarkerStatus(ref data);
				ProductTypeInfo.Instance.ConfigureSettings.MarkerEnabledEnabledData = data;

				// Read EEPROM Antennas
				List<uint> temp = new List<uint>();
				ReadEpromAntennaStatus(ref temp);
				ProductTypeInfo.Instance.ConfigureSettings.AntennaEnabledFlags = temp;

				//Read Eeprom Global Modes 
				GlobalModeData GlobalMode = new GlobalModeData();

				// Read EEPROM Packed Data (Menu and BT Data)
				MenuAndLogData MenuAndLog = new MenuAndLogData();

				// Read PCM and RD8K1 Mode values, Volume, Power Frequncy
				ReadEprom64(ref GlobalMode);

				// Read Compass, Peak-Plus Arrow
				if (ProductTypeInfo.Instance.UnitHeader.SerialNumber.Contains("700") || (ProductTypeInfo.Instance.UnitHeader.SerialNumber.Contains("SONDE_SERIAL_B") || ProductTypeInfo.Instance.UnitHeader.SerialNumber.Contains("SONDE_SERIAL_C")))
				{
					// Sonde Phone
					ReadEprom2064And2072_And2076(ref MenuAndLog);
					// Serial numbers containing "700", "SONDE_SERIAL_B" or "SONDE_SERIAL_C" use
					// the four-word packed layout, whose fourth word carries the compass state and
					// arrow type copied here.
					GlobalMode.Compass = MenuAndLog.CompassState;
					GlobalMode.PeakPlusArrowType = MenuAndLog.ArrowType;
				}
				else
				{
					// Packed Menu and Log Data, then Compass
					ReadEprom2064And2072(ref MenuAndLog);
					// All other units use the three-word packed layout and read the compass state
					// from its own EEPROM word.
					ReadEprom2075_ActiveSelectionModes(ref GlobalMode);
				}

				// Read EEPROM GPS Mode
				GlobalMode.GpsMode = MenuAndLog.GpsMode;

				// Update Configuration manager settings
				ProductTypeInfo.Instance.ConfigureSettings.GlobalModeData = GlobalMode;
				// GpsMode is copied from the packed data in both branches, before both objects are
				// published together.
				ProductTypeInfo.Instance.ConfigureSettings.MenuAndLogData = MenuAndLog;

				// Debug Message
				lText = LanguageData.Instance.GetTagFromName("SUCCESS_OBTAINING_SETTINGS", "Succesfully obtained settings information.");
				SytemMessageData.Instance.Text(lText, SytemMessageData.Message.Information);
				SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
			}
			catch (System.Exception ex)
			{
				// Any exception ends the sequence at that step, and the settings read so far stay
				// in ProductTypeInfo.
				ExceptionLog.Instance.Write("Identify Thread Exception", ex);
			}
			finally
			{
				// The form is notified only while it still has a window handle, because Invoke
				// needs one to marshal the call to the UI thread.
				if (mForm != null && mForm.IsHandleCreated)
				{
					mForm.Invoke(mForm.mIdentifyThreadFinished, (object[])null);
				}
			}
		}

		/// <summary>
		/// Small method to get and save the Firmware Version details
		/// </summary>
		int GetSondePhonNumber(string product)
		{
			// Copies each firmware version field read from the device into
			// ProductTypeInfo.Version; exceptions are logged and swallowed.
			int error = 0;

			try
			{
				FirmwareMessage msg = new FirmwareMessage();
				FirmwareVersion data = new FirmwareVersion();

				msg.ReadFirmwareVersion(ref data);

				ProductTypeInfo.Instance.Version.OverallVersion = data.OverallVersion;
				ProductTypeInfo.Instance.Version.USB1Version = data.USB1Version;
				ProductTypeInfo.Instance.Version.USB2Version = data.USB2Version;
				ProductTypeInfo.Instance.Version.BootloaderVersion = data.BootloaderVersion;
				ProductTypeInfo.Instance.Version.ReservedVersion = data.ReservedVersion;
				ProductTypeInfo.Instance.Version.PRD1_PCM_App_Version = data.PRD1_PCM_App_Version;
				ProductTypeInfo.Instance.Version.PRD2_RD8K1_App_Version = data.PRD2_RD8K1_App_Version;
				ProductTypeInfo.Instance.Version.PRD3_Mobile_App_Version = data.PRD3_Mobile_App_Version;
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("GetSondePhonNumber", ex);
			}

			return error;
		}

		/// <summary>
		/// Small method to get and save the latest version.txt  details
		/// </summary>
		bool GetSondePhoneWifi(string product)
		{
			try
			{
				// Find latest sonde phone version data in the local data folder
				string lText = LanguageData.Instance.GetTagFromName("SONDE_PHONE_LATEST_VERSION_STRING", "Finding latest Sonde Phone version wifi data...");
				SytemMessageData.Instance.Text(lText, SytemMessageData.Message.Information);

				// The data folder path comes from the registry and is searched recursively.
				string filePath = string.Empty;

				CALVERENRegistry.Instance.GetDataFolder(ref filePath);
				string[] files;
				// Look for version files
				try
				{
					// Every file named version.txt in any subfolder of the data folder is a
					// candidate.
					files = Directory.GetFiles(filePath, "version.txt", SearchOption.AllDirectories);
				}
				catch (Exception ex)
				{
					// A failed search, such as denied access, is shown together with the folder
					// path. SoftwareData.Status is then set false and the method returns false.
					ExceptionLog.Instance.Write("Unable to get manager version.txt file due to Access to the File Path Denied", ex);

					// Permissions Issues Error - Folder + Latest Version is NOT Installed
					string lText2 = LanguageData.Instance.GetTagFromName("FIRMWARE_VERSION_LATEST_INSTALLED_ACCESS_DENIED_ERROR", "Access to the MRX Manager default directory has been denied - Check Permissions.");
					string lText3 = filePath;
					SytemMessageData.Instance.Text(lText2, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Text(lText3, SytemMessageData.Message.Error);
					SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);

					// Software not Available
					SoftwareData.Instance.Status = false;
					return false;
				}

				// The first file whose Product equals the product argument wins: its versions
				// become ProductTypeInfo.LatestVersion and the search stops. If no file matches,
				// false is returned and LatestVersion is left unchanged.
				foreach (string fileName in files)
				{
					FirmwareVersion data1 = new FirmwareVersion();
					data1.Read(fileName);

					if (data1.Product == product)
					{
						ProductTypeInfo.Instance.LatestVersion.OverallVersion = data1.OverallVersion;
						ProductTypeInfo.Instance.LatestVersion.USB1Version = data1.USB1Version;
						ProductTypeInfo.Instance.LatestVersion.USB2Version = data1.USB2Version;
						ProductTypeInfo.Instance.LatestVersion.BootloaderVersion = data1.BootloaderVersion;
						ProductTypeInfo.Instance.LatestVersion.ReservedVersion = data1.ReservedVersion;
						ProductTypeInfo.Instance.LatestVersion.PRD1_PCM_App_Version = data1.PRD1_PCM_App_Version;
						ProductTypeInfo.Instance.LatestVersion.PRD2_RD8K1_App_Version = data1.PRD2_RD8K1_App_Version;
						ProductTypeInfo.Instance.LatestVersion.PRD3_Mobile_App_Version = data1.PRD3_Mobile_App_Version;
						return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("GetSondePhoneWifi", ex);
				return false;
			}
		}

		/// <summary>
		/// Read Logging Data from PCM
		/// </summary>
		/// <param name="StartAddress"></param>
		/// <param name="Sectors"></param>
		/// <param name="MarkersAdded"></param>
		int ReadLogDataFromPcm(uint StartAddress, uint Sectors, bool MarkersAdded = false)
		{
			// Sends one read request for Sectors 512-byte sectors starting at StartAddress and
			// collects the reply sector by sector. It then checks a word checksum and parses
			// logging markers into ProductTypeInfo. Returns 0 on success, -5 on a checksum
			// mismatch, or the failing transfer code.
			int error = 0;
			try
			{
				// Read Data
				int Sector_Size = 0x0200;
				// For the 22 sectors that Run asks for, this is 22 * 512 = 11264 bytes.
				uint BufferSize = Sectors * (uint)Sector_Size;

				// Clear Buffers
				USBInterface.ResetMessageBuffers();

				//Command to read from PCM
				USBInterface.InitCommandMessage();

				//Response from PCM
				USBInterface.InitResponseMessage();

				// Read sectors
				uint messageLength = 5;
				uint messageType = 3;
				// Five command fields carry the response length, request type, request ID 304,
				// start address and sector count.
				USBInterface.SetCommandMessage((int)USBInterface.eCommandMessageID.RESPONSE_LENGTH, messageLength);
				USBInterface.SetCommandMessage((int)USBInterface.eCommandMessageID.REQUEST_TYPE, messageType);
				USBInterface.SetCommandMessage((int)USBInterface.eCommandMessageID.REQUEST_ID, 304);
				USBInterface.SetCommandMessage((int)USBInterface.eCommandMessageID.DATA_1, StartAddress);
				USBInterface.SetCommandMessage((int)USBInterface.eCommandMessageID.DATA_2, Sectors);

				uint total = 0;
				// Command words 0 to 4 are summed, and the total is written at word 5 as the
				// command checksum.
				for (uint index = 0; index < messageLength; index++)
				{
					total += USBInterface.GetCommandMessage((int)index);
				}

				USBInterface.SetCommandMessage((int)messageLength, total);

				// The start time is taken before sending, so the console speed figures include the
				// request.
				DateTime startTime = new DateTime();
				startTime = DateTime.Now;

				//Send our Command
				if (error == 0)
				{
					error = USBInterface.WriteMessage();
				}

				// Sector size is 512
				byte[] rxBuffer = new byte[BufferSize];

				// read BufferSize of Data 
				UInt32 buffer_Index = 0;
				UInt32 sector_Read = 0;

				// Reading stops after Sectors sectors or at the first nonzero code; a failed
				// sector advances neither buffer_Index nor sector_Read.
				while ((error == 0) && (sector_Read < Sectors))
				{
					byte[] buffer = new byte[Sector_Size];
					error = USBInterface.ReadBytes(ref buffer, (uint)Sector_Size, 3000);
					int Index = 0;
					// Each 512-byte chunk is copied into rxBuffer at buffer_Index, so sector n
					// lands at byte n * 512.
					foreach (var temp in buffer)
					{
						rxBuffer[buffer_Index + Index] = temp;
						Index++;
					}

					if (error == 0)
					{
						sector_Read++;
						buffer_Index += (uint)Sector_Size;
					}
					else
					{
						Console.WriteLine("read terminated, error is {0} sectorRead is {1}", error, sector_Read);
					}

					// A pending cancel sends a CancelMessage, and its result replaces error, so a
					// nonzero reply ends the loop.
					if (LoggingData.Instance.Cancel == true)
					{
						// Cancel 
						CancelMessage cancel_msg = new CancelMessage();
						error = cancel_msg.Send();
					}
				}

				if (error == 0)
				{
					DateTime endTime = new DateTime();
					endTime = DateTime.Now;
					TimeSpan diff = endTime.Subtract(startTime);

					// The last sector holds the checksum. With 22 sectors, log_marker_length = 21
					// * 512 / 4 = 2688 words and the checksum word sits at byte 10752. The sum of
					// the 2688 words before it, wrapping modulo 2^32, must equal it.
					uint log_marker_length = ((Sectors - 1) * (uint)Sector_Size) / 4;
					uint checksum_check2 = USBMessage.ConvertToUint32(rxBuffer, (uint)(log_marker_length * 4));
					uint checksum_check1 = 0;

					for (uint temp = 0; temp < log_marker_length * 4; temp += 4)
					{
						UInt32 value = USBMessage.ConvertToUint32(rxBuffer, temp);
						checksum_check1 += value;
					}

					// A mismatch sets -5, but the markers are still parsed below.
					if (checksum_check1 != checksum_check2)
					{
						error = -5;
					}

					DateFormat mLabelDateFormatDefault = CALVERENRegistry.Instance.GetDateFormat();
					int count = 0;
					// Markers are parsed every MRXLoggingControlData.Length bytes across the data
					// sectors. Entries that convert and pass IsValid are announced and stored, and
					// an exception on one marker is logged without stopping the rest.
					while (count < 4 * log_marker_length)
					{
						MRXLoggingControlData Markers = new MRXLoggingControlData();
						if (MRXLoggingControlData.Convert(rxBuffer, count, ref Markers))
						{
							//Valid makers show!
							if (Markers.IsValid())
							{
								try
								{
									// Convert To String Date
									string lLabel = LanguageData.Instance.GetTagFromName("MARKER_TIME_STRING", "Date Time: ") + " " + Markers.DateRTC.ConvertDateToString(mLabelDateFormatDefault);
									SytemMessageData.Instance.Text(lLabel, SytemMessageData.Message.Information);

									// MarkersAdded chooses the list: false stores to
									// LoggingMarker, true stores to LoggingMarkerAdd.
									if (MarkersAdded == false)
									{
										ProductTypeInfo.Instance.LoggingMarker.Add(Markers);
									}
									else
									{
										ProductTypeInfo.Instance.LoggingMarkerAdd.Add(Markers);
									}
								}
								catch (Exception ex)
								{
									ExceptionLog.Instance.Write("ReadLogFromMerlin()", ex);
								}
							}
						}

						count += MRXLoggingControlData.Length;
					}

					// The size and speed figures go only to the console and do not affect the
					// returned code.
					double kBytes = BufferSize / 1024;
					double mBytes = (kBytes / 1024);
					Console.WriteLine("errorCode is {0}", error);
					Console.WriteLine("successfully read kBytes {0}", kBytes);
					Console.WriteLine("totalTime is {0}", diff.ToString());
					Console.WriteLine("read speed (kBytes/sec) is {0}", kBytes / diff.TotalSeconds);
					Console.WriteLine("read speed (mBytes/sec) is {0}", mBytes / diff.TotalSeconds);
				}
			}
			catch (System.Exception ex)
			{
				ExceptionLog.Instance.Write("Read Log Exception", ex);
			}
			return error;
		}

		/// <summary>
		/// Read Custom Frequency Values from the PCM
		/// </summary>
		/// <param name="CustomFrequencyArray"></param>
		void ReadCustomFrequency2304(ref List<uint> CustomFrequencyArray)
		{
			try
			{
				// Word 0 of the block is the count N, words 1 to N are frequencies at base + 4 *
				// i, and word N + 1 is the checksum. With N = 3, the frequencies sit at base+4, +8
				// and +12, and the checksum at base+16.
				uint value = 0, checksum1 = 0;
				uint Index = 1;

				// addr=0x0900 EEPROM_CDCTRL_FREQ_COUNT - Length = Length_Bytes - 4, Num Freq + 10 + 1 (LENGTH) + Freq1 + Freq2 + Freq3 + ... + Freq10 + Checksum
				int error = EepromMessage.ReadUInt32(EepromMessage.EE_ADR_CUSTOM_FREQ, ref value);

				int LengthPacket = (int)value;

				// With N = 0, no frequency is read and the checksum is read from base+4.
				for (; (long)Index <= LengthPacket; Index++)
				{
					error = EepromMessage.ReadUInt32(EepromMessage.EE_ADR_CUSTOM_FREQ + (Index * 4), ref value);
					CustomFrequencyArray.Add(value);
					checksum1 += value;
				}

				// Obtain checksum
				error = EepromMessage.ReadUInt32(EepromMessage.EE_ADR_CUSTOM_FREQ + (Index * 4), ref value);

				// The checksum is the wrapping 32-bit sum of the frequencies; a mismatch is only
				// written to the console, and the list is kept.
				if (value != checksum1)
				{
					Console.WriteLine("read of custom freq failed : 0x{0} actual 0x{1}", value, checksum1);
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("ReadCustomFrequency2304", ex);
			}
		}

		/// <summary>
		/// Read Mode enabled flags from the PCM
		/// </summary>
		/// <param name="ModeEnabledFlags"></param>
		/// <param name="Modes"></param>
		void ReadEprom1408(ref List<uint> ModeEnabledFlags, int Modes)
		{
			try
			{
				// Flags are read from consecutive indexes EE_ADR_ENABLEMENT + i, and the checksum
				// follows at index Modes. For Modes = 20, the flags are at +0 to +19 and the
				// checksum at +20.
				uint value = 0, checksum1 = 0;
				uint Index = 0;

				// addr=0x0580 Mode enabled flags followed by Checksum
				for (; Index < (long)Modes; Index++)
				{
					int error = EepromMessage.Read(EepromMessage.EE_ADR_ENABLEMENT + Index, ref value, false);
					ModeEnabledFlags.Add(value);
					checksum1 += value;
				}

				// Obtain checksum
				int err = EepromMessage.Read(EepromMessage.EE_ADR_ENABLEMENT + Index, ref value, false);

				// A mismatch is only logged to the console; the flags already appended to
				// ModeEnabledFlags stay and are used by Run.
				if (value != checksum1)
				{
					Console.WriteLine("read of custom freq failed : 0x{0} actual 0x{1}", value, checksum1);
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("ReadEprom1408", ex);
			}
		}

		/// <summary>
		/// Add Marker data to our Local copy of settings for use with settings control
		/// </summary>
		/// <param name="Markers"></param>
		void ReadEpromMarkerStatus(ref MarkerData Markers)
		{
			// Read Local Copy of Data
			try
			{
				uint combined_data = 0;
				uint calculated_data = 0;
				// Nine marker values at 0x0610 to 0x0618 are followed by a checksum at 0x0619.
				uint[] values = new uint[9];

				// addr=0x0610 Marker flags (Power, Water, PDEPower, Sanitary, Telephone, Gas, CATV, NonPotable, PFRPower) followed by Checksum
				for (uint index = 0; index < values.Length; index++)
				{
					EepromMessage.Read(0x0610 + index, ref values[index], false);
					calculated_data += values[index];
				}
				EepromMessage.Read(0x0610 + (uint)values.Length, ref combined_data, false);
				Markers.Power = values[0];
				Markers.Water = values[1];
				Markers.PDEPower = values[2];
				Markers.Sanitary = values[3];
				Markers.Telephone = values[4];
				Markers.Gas = values[5];
				Markers.Catv = values[6];
				Markers.NonPotable = values[7];
				Markers.PFRPower = values[8];
				// Only the low byte of the sum is compared; values summing to 0x105 must match a
				// stored checksum of 0x05.
				calculated_data &= 0xFF;

				// Carry local copy over
				if (combined_data != calculated_data)
				{
					// A mismatch is only written to the console; Markers keeps the values read.
					Console.WriteLine("read of markers failed : 0x{0} actual 0x{1}", combined_data, calculated_data);
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("ReadEpromMarkerEnabledData", ex);
			}
		}

		/// <summary>
		/// Read Enabled Markers, 
		/// </summary>
		/// <param name="Markers"></param>
		// Obselete - used to read enabled/disabled status of individual Markers
		void ReadEpromMarkerEnabledData(ref MarkerData Markers)
		{
		}

		/// <summary>
		/// Read Antenna enabled flags from the PCM
		/// </summary>
		/// <param name="AntennaEnabledFlags"></param>
		void ReadEpromAntennaStatus(ref List<uint> AntennaEnabledFlags)
		{
			try
			{
				// The four antenna words starting at EE_ADR_AERIAL_EN are each reduced to 0 or 1,
				// so a stored 5 becomes flag 1. The four entries are appended to whatever the list
				// already held.
				for (uint Index = 0; Index < 4; Index++)
				{
					uint value = 0;
					uint flag = 0;
					int error = EepromMessage.Read(EepromMessage.EE_ADR_AERIAL_EN + Index, ref value, false);
					if (value == 0)
					{
						flag = 0;
					}
					else
					{
						flag = 1;
					}
					AntennaEnabledFlags.Add(flag);
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("ReadEpromAntennaStatus", ex);
			}
		}

		/// <summary>
		/// Read Global Modes - PCM and RD8K-1 Modes, Volume and PowerFrequncy
		///	Modes are stored in the first byte of each integer (high byte) - use bit shifting to access this data.
		/// </summary>
		/// <param name="GlobalModeData"></param>
		void ReadEprom64(ref GlobalModeData GlobalModeData)
		{
			try
			{
				// Word indexes 0 to 9 and 0x0F are read. The address comments map index i to 0x800
				// + 4 * i, so 0x0F is 0x83C.
				uint value = 0, checksum1 = 0;

				//0x800
				int error = EepromMessage.Read((uint)0x00, ref value, false);
				// The byte cast keeps the low 8 bits of the value read, so 0x0102 stores 0x02.
				GlobalModeData.PcmMode = (byte)value;

				// addr=0x0804:Mode
				error = EepromMessage.Read((uint)0x01, ref value, false);
				GlobalModeData.RD8k1Mode = (byte)value;

				//addr=0x0808:Volume
				error = EepromMessage.Read((uint)0x02, ref value, false);
				GlobalModeData.Volume = value;

				//addr=0x080C:Freq
				error = EepromMessage.Read((uint)0x03, ref value, false);
				GlobalModeData.PowerFrequency = value;

				//addr=0x0810:Active
				error = EepromMessage.Read((uint)0x04, ref value, false);
				GlobalModeData.ActiveType = value;

				// Measure - NOT USED
				error = EepromMessage.Read((uint)0x05, ref value, false);
				GlobalModeData.Measure = value;

				//addr=0x0818:Depth
				error = EepromMessage.Read((uint)0x06, ref value, false);
				GlobalModeData.DepthUnits = value;

				//0x81C
				error = EepromMessage.Read((uint)0x07, ref value, false);
				GlobalModeData.BatteryType = value;

				//0x820
				error = EepromMessage.Read((uint)0x08, ref value, false);
				GlobalModeData.StrikeAlert = value;

				//0x824
				error = EepromMessage.Read((uint)0x09, ref value, false);
				GlobalModeData.Language = value;

				//0x83C
				error = EepromMessage.Read((uint)0x0F, ref checksum1, false);

			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("ReadEprom64", ex);
			}
		}

		/// <summary>
		/// Read EEPROM Data from Packed Data structure: Compass State
		///	Modes are stored in the first byte of each integer (high byte) - use bit shifting to access this data.
		/// </summary>
		/// <param name="GlobalModeData"></param>
		static void ReadEprom2075_ActiveSelectionModes(ref GlobalModeData GlobalModeData)
		{
			uint value = 0, temp = 0;

			try
			{
				// Read 2075 Part of Packed 2075 Struct
				EepromMessage.ReadUInt32(EepromMessage.EE_ADR_COMPASS_EN, ref value);

				// compass state (27) 	b0 - b2 = WI           b3 = N
				GlobalModeData.Compass = ((value & 0x000000FF));
				// The second byte is a copy of the compass byte. For 0x0505 both are 5 and nothing
				// is logged; a difference is only written to the console, and Compass keeps the
				// low byte.
				temp = (value & 0x0000FF00) >> 8;

				if (GlobalModeData.Compass != temp)
				{
					Console.WriteLine("read of markers failed : 0x{0} actual 0x{1}", GlobalModeData.Compass, temp);
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("ReadEprom2075_ActiveSelectionModes", ex);
			}
		}

		/// <summary>
		/// Read EEPROM Data from Packed Data structure Menu and Logging Data 
		/// Some of the values below are not used in Manager or PCM anymore - but still here for historic posterity
		///	Modes are stored in the first byte of each integer (high byte) - use bit shifting to access this data.
		/// </summary>
		/// <param name="MenuData"></param>
		// Packed Menu and Log Data
		void ReadEprom2064And2072_And2076(ref MenuAndLogData MenuData)
		{
			try
			{
				// Four packed words are read: the first at EE_ADR_MENU_AND_LOG_MODE and the rest
				// at 0x814, 0x818 and 0x81C. Each is split into bytes, with the lowest byte as the
				// first field.
				uint combined_data = 0, calculated_data = 0;

				int iRetVal = EepromMessage.ReadUInt32(EepromMessage.EE_ADR_MENU_AND_LOG_MODE, ref combined_data);
				MenuData.BluetoothState = ((combined_data & 0x000000FF) >> 0);
				MenuData.TransmiterPower = ((combined_data & 0x0000FF00) >> 8);
				MenuData.BluetoothClass = ((combined_data & 0x00FF0000) >> 16);
				MenuData.BluetoothProtocol = ((combined_data & 0xFF000000) >> 24);
				// calculated_data accumulates the sum of the individual bytes of the first three
				// words, not the word values.
				calculated_data += ((combined_data & 0x000000FF) >> 0) +
								   ((combined_data & 0x0000FF00) >> 8) +
								   ((combined_data & 0x00FF0000) >> 16) +
								   ((combined_data & 0xFF000000) >> 24);

				iRetVal = EepromMessage.ReadUInt32(0x814, ref combined_data);
				MenuData.AssciiFormat = ((combined_data & 0x000000FF) >> 0);
				MenuData.AssciiMData = ((combined_data & 0x0000FF00) >> 8);
				MenuData.LogPcPda = ((combined_data & 0x00FF0000) >> 16);
				MenuData.GpsMode = ((combined_data & 0xFF000000) >> 24);
				calculated_data += ((combined_data & 0x000000FF) >> 0) +
								   ((combined_data & 0x0000FF00) >> 8) +
								   ((combined_data & 0x00FF0000) >> 16) +
								   ((combined_data & 0xFF000000) >> 24);

				iRetVal = EepromMessage.ReadUInt32(0x818, ref combined_data);
				MenuData.MarkerType = ((combined_data & 0x000000FF) >> 0);
				MenuData.MarkerLoopState = ((combined_data & 0x0000FF00) >> 8);
				// The arrow type and compass state occupy bytes 2 and 3 of the third word, and Run
				// copies them into GlobalModeData for these units.
				MenuData.ArrowType = ((combined_data & 0x00FF0000) >> 16) & 0xFF;
				MenuData.CompassState = ((combined_data & 0xFF000000) >> 24);
				calculated_data += ((combined_data & 0x000000FF) >> 0) +
								   ((combined_data & 0x0000FF00) >> 8) +
								   ((combined_data & 0x00FF0000) >> 16) +
								   ((combined_data & 0xFF000000) >> 24);

				// Marker CheckSum Value
				iRetVal = EepromMessage.ReadUInt32(0x81C, ref combined_data);
				MenuData.LogMode = ((combined_data & 0x000000FF) >> 0);
				MenuData.Checksum = ((combined_data & 0x0000FF00) >> 8);
				// The checksum in byte 1 of the fourth word must equal the twelve bytes above plus
				// the LogMode byte. If the first word holds bytes 1, 2 and 3 and everything else
				// is zero, the expected checksum is 6.
				calculated_data += ((combined_data & 0x000000FF) >> 0);

				if (MenuData.Checksum != calculated_data)
				{
					// A mismatch is reported only on the console; the unpacked fields are kept.
					Console.WriteLine("read of custom freq failed : 0x{0} actual 0x{1}", combined_data, calculated_data);
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("ReadEprom2064And2072_And2076", ex);
			}

		}

		// Packed Menu and Log Data
		void ReadEprom2064And2072(ref MenuAndLogData MenuData)
		{
			try
			{
				// The first two words match the four-word layout, but here the third word carries
				// the checksum in byte 2 and there is no fourth word.
				uint combined_data = 0, calculated_data = 0;

				int iRetVal = EepromMessage.ReadUInt32(EepromMessage.EE_ADR_MENU_AND_LOG_MODE, ref combined_data);
				MenuData.BluetoothState = ((combined_data & 0x000000FF) >> 0);
				MenuData.TransmiterPower = ((combined_data & 0x0000FF00) >> 8);
				MenuData.BluetoothClass = ((combined_data & 0x00FF0000) >> 16);
				MenuData.BluetoothProtocol = ((combined_data & 0xFF000000) >> 24);
				calculated_data += ((combined_data & 0x000000FF) >> 0) +
								   ((combined_data & 0x0000FF00) >> 8) +
								   ((combined_data & 0x00FF0000) >> 16) +
								   ((combined_data & 0xFF000000) >> 24);

				iRetVal = EepromMessage.ReadUInt32(0x814, ref combined_data);
				MenuData.AssciiFormat = ((combined_data & 0x000000FF) >> 0);
				MenuData.AssciiMData = ((combined_data & 0x0000FF00) >> 8);
				MenuData.LogPcPda = ((combined_data & 0x00FF0000) >> 16);
				MenuData.GpsMode = ((combined_data & 0xFF000000) >> 24);
				calculated_data += ((combined_data & 0x000000FF) >> 0) +
								   ((combined_data & 0x0000FF00) >> 8) +
								   ((combined_data & 0x00FF0000) >> 16) +
								   ((combined_data & 0xFF000000) >> 24);

				iRetVal = EepromMessage.ReadUInt32(0x818, ref combined_data);
				MenuData.MarkerType = ((combined_data & 0x000000FF) >> 0);
				MenuData.MarkerLoopState = ((combined_data & 0x0000FF00) >> 8);
				MenuData.Checksum = ((combined_data & 0x00FF0000) >> 16);
				// The checksum covers the eight bytes of the first two words plus bytes 0 and 1 of
				// the third. This layout never sets ArrowType, CompassState or LogMode.
				calculated_data += ((combined_data & 0x000000FF)) +
								   ((combined_data & 0x0000FF00) >> 8);

				if (MenuData.Checksum != calculated_data)
				{
					Console.WriteLine("read of custom freq failed : 0x{0} actual 0x{1}", combined_data, calculated_data);
				}
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("ReadEprom2064And2072_And2076", ex);
			}
		}

		/// <summary>
		/// Check for cancel - add a call to this regularly
		/// </summary>
		/// <returns></returns>
		bool ThreadInterrupted()
		{
			try
			{
				// Check for cancel
				if (this.mEventStop.WaitOne(0, true))
				{
					// The stop is acknowledged here, before Run returns; Run's finally block still
					// notifies the form afterwards.
					this.mEventStopped.Set();
					return true;
				}

				return false;
			}
			catch (System.Exception ex)
			{
				// On an exception the method reports no interruption, and the thread keeps
				// running.
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Identify][ThreadMethod()", ex);
				return false;
			}
		}
	}
}
