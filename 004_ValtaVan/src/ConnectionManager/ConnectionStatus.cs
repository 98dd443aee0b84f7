namespace ValtaVan.ConnectionManager
{
    //==============================================================================
    // Whether the unit is plugged in
    //==============================================================================
    public enum ConnectionStatus
    {
        Connected,
        Disconnected
    }

    //==============================================================================
    // The USB state the connection thread shares with the main window
    //==============================================================================
    public static class ConnectionStatusData
    {
        private static volatile ConnectionStatus mUSBConnectionStatus = ConnectionStatus.Disconnected;

        public static ConnectionStatus USBConnectionStatus
        {
            get { return mUSBConnectionStatus; }
            set { mUSBConnectionStatus = value; }
        }
    }
}
