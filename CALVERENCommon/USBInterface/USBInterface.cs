/*
 * Keeps one shared TCP connection and two fixed 256-word buffers. A caller clears the buffers,
 * fills the command through SetCommandMessage, then calls SendCommand. SendCommand adds the
 * checksum, writes the words with WriteMessage, reads the reply into the response buffer with
 * ReadBytes and returns its status; the caller then reads the payload with GetResponseMessage.
 * GetConnected opens the connection when it is needed and drops it once the other end has closed.
 * Each transport failure calls Disconnect, so the next call tries again. Connecting, sending and
 * reading run under one lock, but the buffer accessors don't take it.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace CALVERENCommon.USBInterface
{
    //==============================================================================
    // The link to the unit: the command and response buffers and the transport.
    // A command is the words w[0..N-1] of the command buffer (N = w[0]) and a
    // checksum word w[N]; the reply is R+1 words (R = the command's w[1]):
    // w[0] = R, w[1] = status, w[2] = command, payload from w[3], w[R] = the sum
    // of w[0..R-1]. The unit is reached on 127.0.0.1 at the port the registry
    // names (DevicePort); it is plugged in while that port takes a connection.
    //==============================================================================
    public static class USBInterface
    {
        /// <summary>
        /// Names word positions 0 to 4, numbered from 0.
        /// </summary>
        public enum eCommandMessageID
        {
            RESPONSE_LENGTH,
            REQUEST_TYPE,
            REQUEST_ID,
            DATA_1,
            DATA_2
        }

        /// <summary>
        /// Size of each buffer in 32-bit words. A reply length of 256 or more is refused in
        /// SendCommand, because w[R] must fit in the buffer.
        /// </summary>
        public const int BufferWords = 256;
        /// <summary>
        /// Both values are negative. Otherwise SendCommand returns the status word of the reply.
        /// </summary>
        public const int ReturnNotConnected = -1;
        public const int ReturnChecksumError = -2;
        /// <summary>
        /// Milliseconds. The first is how long each read of a reply may block; the second is how
        /// long a connect attempt may take.
        /// </summary>
        private const int ReplyTimeout = 3000;
        private const int ConnectTimeout = 300;

        /// <summary>
        /// Process-wide buffers: SendCommand sends whatever the most recent SetCommandMessage calls
        /// left in the command buffer.
        /// </summary>
        private static uint[] mCommandMessage = new uint[BufferWords];
        private static uint[] mResponseMessage = new uint[BufferWords];
        /// <summary>
        /// mClient and mStream are set together in GetConnected and cleared together in Disconnect.
        /// A null mStream is what WriteMessage and ReadBytes read as no connection.
        /// </summary>
        private static TcpClient mClient = null;
        private static NetworkStream mStream = null;
        private static readonly object padlock = new object();

        #region Connection
        //===========================================================================
        // Start afresh: empty buffers and no connection
        //===========================================================================
        public static void New()
        {
            // Taken under the lock, so a send or read running on another thread finishes before
            // the connection is dropped and the buffers cleared.
            lock (padlock)
            {
                Disconnect();
                ResetMessageBuffers();
            }
        }

        //===========================================================================
        // Attach to the unit; 1 if it is there, 0 if not
        //===========================================================================
        public static int Initialise()
        {
            // Any failure to connect gives 0, and the reason is not passed on.
            return GetConnected() ? 1 : 0;
        }

        //===========================================================================
        // Whether the unit is plugged in, reattaching when it has come back
        //===========================================================================
        public static bool GetConnected()
        {
            lock (padlock)
            {
                try
                {
                    if (mClient != null)
                    {
                        Socket socket = mClient.Client;
                        // A socket that Poll reports as readable but that has no bytes available
                        // has been closed by the other end. Any other state counts as still
                        // connected, and nothing is sent to check.
                        if (!(socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0))
                        {
                            return true;
                        }
                        // Drop the dead connection and fall through to a fresh attempt.
                        Disconnect();
                    }
                    string szPort = string.Empty;
                    // The port is stored as text. Convert.ToInt32 throws on an empty or
                    // non-numeric value, and the catch turns that into false.
                    CALVERENRegistry.CALVERENRegistry.Instance.GetDevicePort(ref szPort);
                    TcpClient client = new TcpClient();
                    // Connects asynchronously so the wait can be capped at ConnectTimeout.
                    IAsyncResult result = client.BeginConnect("127.0.0.1", Convert.ToInt32(szPort), null, null);
                    // Either the wait ran out or the attempt ended without a connection. The
                    // partly made client is closed before returning.
                    if (!result.AsyncWaitHandle.WaitOne(ConnectTimeout) || !client.Connected)
                    {
                        client.Close();
                        return false;
                    }
                    // EndConnect completes the asynchronous call and rethrows any error it ended
                    // with.
                    client.EndConnect(result);
                    // Turns off Nagle's algorithm, so each short command goes out at once instead
                    // of being held back to merge with later writes.
                    client.NoDelay = true;
                    mClient = client;
                    mStream = client.GetStream();
                    return true;
                }
                catch (Exception)
                {
                    Disconnect();
                    return false;
                }
            }
        }

        /// <summary>
        /// Every caller shown already holds padlock. Clearing both fields is what makes
        /// GetConnected, WriteMessage and ReadBytes treat the unit as detached.
        /// </summary>
        private static void Disconnect()
        {
            if (mClient != null)
            {
                mClient.Close();
            }
            mClient = null;
            mStream = null;
        }
        #endregion

        #region Buffers
        public static void ResetMessageBuffers()
        {
            InitCommandMessage();
            InitResponseMessage();
        }

        public static void InitCommandMessage()
        {
            // Zeroes all BufferWords words, not only the words of the last command.
            Array.Clear(mCommandMessage, 0, BufferWords);
        }

        public static void InitResponseMessage()
        {
            Array.Clear(mResponseMessage, 0, BufferWords);
        }

        public static void SetCommandMessage(int iIndex, uint uValue)
        {
            // There is no check beyond the array's own: an index outside 0 to 255 throws
            // IndexOutOfRangeException.
            mCommandMessage[iIndex] = uValue;
        }

        public static uint GetCommandMessage(int iIndex)
        {
            return mCommandMessage[iIndex];
        }

        public static uint GetResponseMessage(int iIndex)
        {
            return mResponseMessage[iIndex];
        }
        #endregion

        #region Transfer
        //===========================================================================
        // Send the command with its checksum and read the reply; returns the
        // reply's status, or a negative value when there is no good reply
        //===========================================================================
        public static int SendCommand()
        {
            lock (padlock)
            {
                // Example: the command 4, 4, 202, 1 sums to 211, which becomes w[4]. Five words,
                // 20 bytes, are then written.
                uint uLength = mCommandMessage[0];
                uint uSum = 0;
                for (uint i = 0; i < uLength; i++)
                {
                    uSum += mCommandMessage[i];
                }
                mCommandMessage[uLength] = uSum;
                if (WriteMessage() != 0)
                {
                    return ReturnNotConnected;
                }

                // Cleared before reading, so a failed reply leaves zeros instead of the previous
                // reply's words. The buffer is filled only after every byte has arrived.
                InitResponseMessage();
                byte[] word = new byte[4];
                // The first word is read on its own. It is R, which says how many more words
                // follow.
                if (ReadBytes(ref word, 4, ReplyTimeout) != 0)
                {
                    return ReturnNotConnected;
                }
                // Words are decoded in the host's byte order, the same order WriteMessage sends
                // them in.
                uint uReplyLength = BitConverter.ToUInt32(word, 0);
                // R must leave room for status, command and checksum, so at least 3, and w[R] must
                // fit in the buffer. Any other length means the stream is out of step, so the
                // connection is dropped instead of read further.
                if (uReplyLength < 3 || uReplyLength >= BufferWords)
                {
                    Disconnect();
                    return ReturnNotConnected;
                }
                // R more words follow: w[1] to w[R], the last of which is the checksum.
                byte[] reply = new byte[uReplyLength * 4];
                if (ReadBytes(ref reply, uReplyLength * 4, ReplyTimeout) != 0)
                {
                    return ReturnNotConnected;
                }
                mResponseMessage[0] = uReplyLength;
                // The sum starts from w[0] = R and adds w[1] to w[R-1]; w[R] is only compared.
                // Example: R = 4 with words 0, 202, 3700 must end in 4 + 0 + 202 + 3700 = 3906.
                uSum = uReplyLength;
                for (uint i = 1; i <= uReplyLength; i++)
                {
                    mResponseMessage[i] = BitConverter.ToUInt32(reply, (int)(i - 1) * 4);
                    if (i < uReplyLength)
                    {
                        uSum += mResponseMessage[i];
                    }
                }
                // Unlike a bad length, a bad checksum keeps the connection, and the words received
                // stay in the response buffer.
                if (uSum != mResponseMessage[uReplyLength])
                {
                    return ReturnChecksumError;
                }
                // The status word as the unit sent it; 0 is StatusOK in MRXStatusCode.
                return (int)mResponseMessage[1];
            }
        }

        //===========================================================================
        // Send the command buffer as it stands, w[0..N] with N = w[0]
        //===========================================================================
        public static int WriteMessage()
        {
            lock (padlock)
            {
                try
                {
                    // Reconnects only when there is no stream. An existing stream is written to
                    // without checking it first; a failed write drops it through the catch.
                    if (mStream == null && !GetConnected())
                    {
                        return ReturnNotConnected;
                    }
                    uint uLength = mCommandMessage[0];
                    // N+1 words, the command plus its checksum, at 4 bytes each. BlockCopy takes a
                    // byte count and copies the words in host byte order.
                    byte[] message = new byte[(uLength + 1) * 4];
                    Buffer.BlockCopy(mCommandMessage, 0, message, 0, message.Length);
                    mStream.Write(message, 0, message.Length);
                    return 0;
                }
                catch (Exception ex)
                {
                    ExceptionLog.ExceptionLog.Instance.Write("USBInterface.WriteMessage", ex);
                    Disconnect();
                    return ReturnNotConnected;
                }
            }
        }

        //===========================================================================
        // Read exactly uCount bytes from the unit; 0 when they all came in time
        //===========================================================================
        public static int ReadBytes(ref byte[] buffer, uint uCount, int iTimeout)
        {
            lock (padlock)
            {
                try
                {
                    if (mStream == null)
                    {
                        return ReturnNotConnected;
                    }
                    // A buffer that is too small is grown. Because it is passed by ref, the caller
                    // sees the new array.
                    if (buffer.Length < uCount)
                    {
                        Array.Resize(ref buffer, (int)uCount);
                    }
                    // The timeout applies to each Read call, not to the whole loop, so a slow
                    // trickle of bytes can take longer than iTimeout in total.
                    mStream.ReadTimeout = iTimeout;
                    int iRead = 0;
                    while (iRead < uCount)
                    {
                        // Read may return fewer bytes than asked for, so the loop continues until
                        // uCount bytes have arrived.
                        int n = mStream.Read(buffer, iRead, (int)uCount - iRead);
                        if (n <= 0)
                        {
                            // A read of 0 bytes means the other end closed the link. It becomes an
                            // exception, so the catch logs it and drops the connection like any
                            // other failure.
                            throw new EndOfStreamException("The unit closed the link");
                        }
                        iRead += n;
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                    ExceptionLog.ExceptionLog.Instance.Write("USBInterface.ReadBytes", ex);
                    Disconnect();
                    return ReturnNotConnected;
                }
            }
        }
        #endregion
    }
}
