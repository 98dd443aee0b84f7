namespace ValtaVan.CALVERENMessage
{
    //==============================================================================
    // Word positions and values of the validation messages (ValidationMessage).
    // A command is [PacketLength] words long, [TomCat] is the length of the
    // reply, [Command] the command, parameters from [Data]; the reply's values
    // start at word 3 (Data + 3). The command numbers are the project's own
    // (notes/device-protocol.md).
    //==============================================================================
    public class MRXMessageIndex
    {
        public enum USBCommandMessageIndex
        {
            PacketLength = 0,
            TomCat = 1,
            Command = 2,
            Data = 3
        }

        // reply words, counted from Data + 3: ten CH1 magnitudes, then the
        // phases of the five channels
        public enum USBResponseMessageIndex
        {
            Data = 0,
            CH1Phase = 10,
            CH2Phase = 11,
            CH3Phase = 12,
            CH4Phase = 13,
            CH5Phase = 14
        }

        // the reply length of a codec and of a magnetometer command
        public enum MRXCommandMessageIndex
        {
            ToCodec = 4,
            ToMagnetometer = 6
        }

        public enum USBCommand
        {
            RESET = 701,
            RFGAIN = 702,
            VOLUME = 703,
            MAG_EN = 704,
            SETHPCALIBRATION = 705,
            FREQUENCY = 706,
            READ_RAM = 707,
            SET3WR_SQUAREWAVE = 708,
            START_TESTING = 709,
            SETRETURNPOWERDB = 710,
            DISPATCH = 711,
            GET_LOCATED_VEC_RESULTS = 712
        }

        // the magnetometer's EEPROM is read with the EEPROM read command (905)
        public enum MagnetometerCommands
        {
            EEWRITE = 905
        }

        // MagnetometerRead: one byte of the magnetometer's EEPROM; READ and WRITE
        // are the codec controls (CodecMessage.Control) around reading the
        // factory values: self test (2), then the application again (1)
        public enum MRXCommandMessageEEPromOptions
        {
            MagnetometerRead = 1,
            READ = 2,
            WRITE = 1
        }

        public enum TestModeIdentifier
        {
            MRX = 1
        }

        public enum ChannelCategoryMask
        {
            BHZMASK = CategoryMask.BHZMASK,
            BHXYMASK = CategoryMask.BHXYMASK,
            BPSMASK = CategoryMask.BPSMASK,
            VPSMASK = CategoryMask.VPSMASK,
            M90MASK = 16,
            MAGMASK = 32
        }
    }

    //==============================================================================
    // The channel a located-vector reading is taken on (DISPATCH)
    //==============================================================================
    public static class CategoryMask
    {
        public const int BHZMASK = 1;
        public const int BHXYMASK = 2;
        public const int BPSMASK = 4;
        public const int VPSMASK = 8;
    }

    //==============================================================================
    // Word positions of the EMS validation messages (EmsValidationMessage): the
    // command's length, the reply's length, the command, its parameter; the
    // reply's length in word 0 and its values from word 3
    //==============================================================================
    public static class CommandMessageOffset
    {
        public const int CommandByte = 0;
        public const int CommandLength = 1;
        public const int CommandValue = 2;
        public const int CommandParameter1 = 3;
    }

    public static class ResponseMessageOffset
    {
        public const int CommandLength = 0;
        public const int CommandValue = 3;
        public const int CommandParameter1 = 3;
    }
}
