/*
 * Holds magnitude and phase readings for six numbered channels as plain mutable fields, with one
 * property pair per channel and a private lookup that picks a magnitude by channel number.
 */
namespace ValtaVan.CALVERENMessage
{
    /// <summary>
    /// Each channel n keeps a float magnitude in chNMagnitude and an unsigned phase in chNPhase;
    /// nothing ties the two together or checks their ranges.
    /// </summary>
    public class LocateVector
    {
        #region Constructors
        /// <summary>
        /// A new instance starts with every magnitude at 0f and every phase at 0, because the
        /// constructor assigns nothing.
        /// </summary>
        public LocateVector()
        {

        }
        #endregion

        #region Methods
        /// <summary>
        /// Channel numbers are one-based: 1 returns ch1Magnitude and 6 returns ch6Magnitude, while
        /// 0, 7 or any negative number falls through the switch. Phases are never returned here.
        /// </summary>
        private float get_Channel(int channelNo)
        {
            int num = channelNo;
            switch (num)
            {
                case 1:
                    return this.ch1Magnitude;
                case 2:
                    return this.ch2Magnitude;
                case 3:
                    return this.ch3Magnitude;
                case 4:
                    return this.ch4Magnitude;
                case 5:
                    return this.ch5Magnitude;
                case 6:
                    return this.ch6Magnitude;
            }
            // This is returned for any channel outside 1 to 6, and callers cannot tell it apart
            // from a stored zero magnitude.
            return 0f;
        }
        #endregion

        #region Variables
        /// <summary>
        /// Magnitudes are stored as float and phases as uint, and this class does no unit
        /// conversion.
        /// </summary>
        private float ch1Magnitude;
        private uint ch1Phase;
        private float ch2Magnitude;
        private uint ch2Phase;
        private float ch3Magnitude;
        private uint ch3Phase;
        private float ch4Magnitude;
        private uint ch4Phase;
        private float ch5Magnitude;
        private uint ch5Phase;
        private float ch6Magnitude;
        private uint ch6Phase;
        #endregion

        #region プロパティ
        /// <summary>
        /// Every property below reads or writes its backing field directly, with no validation, so
        /// NaN, negative magnitudes and any uint phase are accepted as given.
        /// </summary>
        public float CH1Magnitude
        {
            get
            {
                return this.ch1Magnitude;
            }
            set
            {
                this.ch1Magnitude = value;
            }
        }
        /// <summary>
        /// The phase is an unsigned integer; this class does not define its scale or wrap it into a
        /// range.
        /// </summary>
        public uint CH1Phase
        {
            get
            {
                return this.ch1Phase;
            }
            set
            {
                this.ch1Phase = value;
            }
        }
        public float CH2Magnitude
        {
            get
            {
                return this.ch2Magnitude;
            }
            set
            {
                this.ch2Magnitude = value;
            }
        }
        public uint CH2Phase
        {
            get
            {
                return this.ch2Phase;
            }
            set
            {
                this.ch2Phase = value;
            }
        }
        public float CH3Magnitude
        {
            get
            {
                return this.ch3Magnitude;
            }
            set
            {
                this.ch3Magnitude = value;
            }
        }
        public uint CH3Phase
        {
            get
            {
                return this.ch3Phase;
            }
            set
            {
                this.ch3Phase = value;
            }
        }
        public float CH4Magnitude
        {
            get
            {
                return this.ch4Magnitude;
            }
            set
            {
                this.ch4Magnitude = value;
            }
        }
        public uint CH4Phase
        {
            get
            {
                return this.ch4Phase;
            }
            set
            {
                this.ch4Phase = value;
            }
        }
        public float CH5Magnitude
        {
            get
            {
                return this.ch5Magnitude;
            }
            set
            {
                this.ch5Magnitude = value;
            }
        }
        public uint CH5Phase
        {
            get
            {
                return this.ch5Phase;
            }
            set
            {
                this.ch5Phase = value;
            }
        }
        public float CH6Magnitude
        {
            get
            {
                return this.ch6Magnitude;
            }
            set
            {
                this.ch6Magnitude = value;
            }
        }
        /// <summary>
        /// This is the last channel; adding a seventh would need a new field pair, a new property
        /// pair and a new case in get_Channel.
        /// </summary>
        public uint CH6Phase
        {
            get
            {
                return this.ch6Phase;
            }
            set
            {
                this.ch6Phase = value;
            }
        }
        #endregion
    }
}
