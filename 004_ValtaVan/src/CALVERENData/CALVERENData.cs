/*
 * Three independent settings holders, MenuAndLogData, GlobalModeData and MarkerData, each store
 * values behind plain get/set properties with no validation or conversion. Each constructor calls
 * Clear, so a fresh object and a cleared one are identical, with every field at zero. The classes
 * share no state and need no call order: callers read and write properties directly. MarkerData
 * alone derives a value, reporting whether any marker field equals exactly 1.
 */
namespace ValtaVan.CALVERENData
{
    /// <summary>
    /// Holds fourteen uint fields, one per property. Any value from 0 to uint.MaxValue is accepted
    /// and returned unchanged, so range rules for each setting belong to whatever code reads or
    /// writes them.
    /// </summary>
    public class MenuAndLogData
    {
        private uint m_BluetoothState;
        private uint m_TransmiterPower;
        private uint m_BluetoothClass;
        private uint m_BluetoothProtocol;
        private uint m_AssciiFormat;
        private uint m_AssciiMData;
        private uint m_LogPcPda;
        private uint m_GpsMode;
        private uint m_MarkerType;
        private uint m_MarkerLoopState;
        private uint m_ArrowType;
        private uint m_CompassState;
        private uint m_LogMode;
        /// <summary>
        /// Kept like any other field: changing other properties leaves it untouched, and Clear
        /// zeroes it along with them.
        /// </summary>
        private uint m_CheckSum;

        /// <summary>
        /// Calls Clear rather than relying on default field values, so construction and a later
        /// reset go through the same list of assignments.
        /// </summary>
        public MenuAndLogData()
        {
            Clear();
        }
        /// <summary>
        /// Resets all fourteen fields to zero, including the checksum, so every property reads 0
        /// afterwards. A field added to the class must also be added here, or Clear will leave its
        /// old value in place.
        /// </summary>
        public void Clear()
        {
            m_BluetoothState = 0x00;
            m_TransmiterPower = 0x00;
            m_BluetoothClass = 0x00;
            m_BluetoothProtocol = 0x00;
            m_AssciiFormat = 0x00;
            m_AssciiMData = 0x00;
            m_LogPcPda = 0x00;
            m_GpsMode = 0x00;
            m_MarkerType = 0x00;
            m_MarkerLoopState = 0x00;
            m_ArrowType = 0x00;
            m_CompassState = 0x00;
            m_LogMode = 0x00;
            m_CheckSum = 0x00;
        }

        /// <summary>
        /// Like every property below, this passes straight through: the getter returns the last
        /// value set, or 0 after construction or the last Clear.
        /// </summary>
        public uint BluetoothState
        {
            set { m_BluetoothState = value; }
            get { return m_BluetoothState; }
        }
        public uint TransmiterPower
        {
            set { m_TransmiterPower = value; }
            get { return m_TransmiterPower; }
        }
        public uint BluetoothClass
        {
            set { m_BluetoothClass = value; }
            get { return m_BluetoothClass; }
        }
        public uint BluetoothProtocol
        {
            set { m_BluetoothProtocol = value; }
            get { return m_BluetoothProtocol; }
        }
        public uint AssciiFormat
        {
            set { m_AssciiFormat = value; }
            get { return m_AssciiFormat; }
        }
        public uint AssciiMData
        {
            set { m_AssciiMData = value; }
            get { return m_AssciiMData; }
        }
        public uint LogPcPda
        {
            set { m_LogPcPda = value; }
            get { return m_LogPcPda; }
        }
        public uint GpsMode
        {
            set { m_GpsMode = value; }
            get { return m_GpsMode; }
        }
        public uint MarkerType
        {
            set { m_MarkerType = value; }
            get { return m_MarkerType; }
        }
        public uint MarkerLoopState
        {
            set { m_MarkerLoopState = value; }
            get { return m_MarkerLoopState; }
        }
        public uint ArrowType
        {
            set { m_ArrowType = value; }
            get { return m_ArrowType; }
        }
        public uint CompassState
        {
            set { m_CompassState = value; }
            get { return m_CompassState; }
        }
        public uint LogMode
        {
            set { m_LogMode = value; }
            get { return m_LogMode; }
        }
        /// <summary>
        /// Exposes m_CheckSum. The property name differs in case from the field, and the value is
        /// stored exactly as given.
        /// </summary>
        public uint Checksum
        {
            set { m_CheckSum = value; }
            get { return m_CheckSum; }
        }
    }

    /// <summary>
    /// Mixes two byte fields with fifteen uint fields. The byte-typed PcmMode and RD8k1Mode cannot
    /// hold values above 255, so callers with a uint source must narrow it before assigning.
    /// </summary>
    public class GlobalModeData
    {
        private byte m_PCMMode;
        private byte m_RD8k1Mode;
        private uint m_Volume;
        private uint m_PowerFrequency;
        private uint m_ActiveType;
        private uint m_Measure;
        private uint m_DepthUnits;
        private uint m_BatteryType;
        private uint m_StrikeAlert;
        private uint m_Compass;
        private uint m_Language;
        /// <summary>
        /// Separate from MenuAndLogData.GpsMode: the two classes share no storage, so setting one
        /// leaves the other unchanged.
        /// </summary>
        private uint m_GpsMode;
        private uint m_PeakPlusArrowType;
        private uint m_MenuMarkerSelected;
        private uint m_MenuLoopState;
        /// <summary>
        /// Only GpsChecksum1 and GpsChecksum3 exist here; both are stored as given and zeroed by
        /// Clear.
        /// </summary>
        private uint m_GpsChecksum1;
        private uint m_GpsChecksum3;


        public GlobalModeData()
        {
            Clear();
        }
        /// <summary>
        /// Zeroes all seventeen fields. The assignment order differs from the declaration order,
        /// but each field is set exactly once, so the order has no effect.
        /// </summary>
        public void Clear()
        {
            m_PCMMode = 0x00;
            m_RD8k1Mode = 0x00;
            m_Volume = 0x00;
            m_PowerFrequency = 0x00;
            m_ActiveType = 0x00;
            m_Measure = 0x00;
            m_DepthUnits = 0x00;
            m_BatteryType = 0x00;
            m_StrikeAlert = 0x00;
            m_Language = 0x00;
            m_Compass = 0x00;
            m_GpsMode = 0x00;
            m_MenuMarkerSelected = 0x00;
            m_MenuLoopState = 0x00;
            m_GpsChecksum1 = 0x00;
            m_GpsChecksum3 = 0x00;
            m_PeakPlusArrowType = 0x00;
        }
        /// <summary>
        /// Byte-typed, unlike most properties here, so assigning a uint needs an explicit cast. In
        /// an unchecked context, casting 300 stores 44.
        /// </summary>
        public byte PcmMode
        {
            set { m_PCMMode = value; }
            get { return m_PCMMode; }
        }
        public byte RD8k1Mode
        {
            set { m_RD8k1Mode = value; }
            get { return m_RD8k1Mode; }
        }
        public uint Volume
        {
            set { m_Volume = value; }
            get { return m_Volume; }
        }
        public uint PowerFrequency
        {
            set { m_PowerFrequency = value; }
            get { return m_PowerFrequency; }
        }
        public uint ActiveType
        {
            set { m_ActiveType = value; }
            get { return m_ActiveType; }
        }
        public uint Measure
        {
            set { m_Measure = value; }
            get { return m_Measure; }
        }
        public uint DepthUnits
        {
            set { m_DepthUnits = value; }
            get { return m_DepthUnits; }
        }
        public uint BatteryType
        {
            set { m_BatteryType = value; }
            get { return m_BatteryType; }
        }
        public uint StrikeAlert
        {
            set { m_StrikeAlert = value; }
            get { return m_StrikeAlert; }
        }
        public uint Compass
        {
            set { m_Compass = value; }
            get { return m_Compass; }
        }
        public uint GpsMode
        {
            set { m_GpsMode = value; }
            get { return m_GpsMode; }
        }
        public uint PeakPlusArrowType
        {
            set { m_PeakPlusArrowType = value; }
            get { return m_PeakPlusArrowType; }
        }
        public uint MenuMarkerSelected
        {
            set { m_MenuMarkerSelected = value; }
            get { return m_MenuMarkerSelected; }
        }
        public uint MenuLoopState
        {
            set { m_MenuLoopState = value; }
            get { return m_MenuLoopState; }
        }
        public uint GpsChecksum1
        {
            set { m_GpsChecksum1 = value; }
            get { return m_GpsChecksum1; }
        }
        public uint GpsChecksum3
        {
            set { m_GpsChecksum3 = value; }
            get { return m_GpsChecksum3; }
        }
        public uint Language
        {
            set { m_Language = value; }
            get { return m_Language; }
        }

    }

    /// <summary>
    /// Holds one uint flag per marker type, all zero after construction or Clear. AnyMarkerEnabled
    /// is the only derived member; it reads these fields on every access rather than caching a
    /// result.
    /// </summary>
    public class MarkerData
    {
        private uint m_Power;
        private uint m_Water;
        private uint m_PDEPower;
        private uint m_Sanitary;
        private uint m_Telephone;
        private uint m_Gas;
        private uint m_Catv;
        private uint m_NonPotable;
        private uint m_PFRPower;

        public MarkerData()
        {
            Clear();
        }
        /// <summary>
        /// Sets all nine marker fields to zero, so AnyMarkerEnabled returns false immediately
        /// afterwards.
        /// </summary>
        public void Clear()
        {
            m_Power = 0x00;
            m_Water = 0x00;
            m_PDEPower = 0x00;
            m_Sanitary = 0x00;
            m_Telephone = 0x00;
            m_Gas = 0x00;
            m_Catv = 0x00;
            m_NonPotable = 0x00;
            m_PFRPower = 0x00;
        }
        /// <summary>
        /// Returns true when at least one of the nine fields equals exactly 1, tested with
        /// short-circuit OR in declaration order. Values other than 1 do not count. With Gas = 2
        /// and every other field 0 the result is false, while Water = 1 alone gives true.
        /// </summary>
        public bool AnyMarkerEnabled
        {
            get
            {
                if (m_Power == 1
                    ||
                    m_Water == 1
                    ||
                    m_PDEPower == 1
                    ||
                    m_Sanitary == 1
                    ||
                    m_Telephone == 1
                    ||
                    m_Gas == 1
                    ||
                    m_Catv == 1
                    ||
                    m_NonPotable == 1
                    ||
                    m_PFRPower == 1
                    )
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Setters accept any uint with no range check. To affect AnyMarkerEnabled, a marker must
        /// be set to exactly 1.
        /// </summary>
        public uint Power
        {
            set { m_Power = value; }
            get { return m_Power; }
        }
        public uint Water
        {
            set { m_Water = value; }
            get { return m_Water; }
        }
        public uint PDEPower
        {
            set { m_PDEPower = value; }
            get { return m_PDEPower; }
        }
        public uint Sanitary
        {
            set { m_Sanitary = value; }
            get { return m_Sanitary; }
        }
        public uint Telephone
        {
            set { m_Telephone = value; }
            get { return m_Telephone; }
        }
        public uint Gas
        {
            set { m_Gas = value; }
            get { return m_Gas; }
        }
        public uint Catv
        {
            set { m_Catv = value; }
            get { return m_Catv; }
        }
        public uint NonPotable
        {
            set { m_NonPotable = value; }
            get { return m_NonPotable; }
        }
        public uint PFRPower
        {
            set { m_PFRPower = value; }
            get { return m_PFRPower; }
        }
    }
}
