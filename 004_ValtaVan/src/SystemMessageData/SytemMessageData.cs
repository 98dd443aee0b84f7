/*
 * Single shared object that writes each system message to the message log. Once a handler has been
 * registered, it also raises the message to the message pad with a colour chosen by message type.
 * Text and Divider follow the same path: read that type's red, green and blue values as strings
 * from the registry, convert them to a Color, write to the log, then call the handler.
 * SetMessageEvent must be called before messages reach the pad; until then they go only to the
 * log. Errors at any step are written to the exception log and not thrown to the caller.
 */
using System;
using System.Drawing;
using ValtaVan.SystemMessageLog;
using ValtaVan.Event;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENRegistry;

namespace ValtaVan.SystemMessageData
{
    //==============================================================================
	// Class to write system messages to the log and to the message pad
 	//==============================================================================
    public class SytemMessageData
    {
        /// <summary>
        /// Created on first use of Instance and shared by every caller afterwards.
        /// </summary>
        private static SytemMessageData instance = null;
        /// <summary>
        /// Guards the handler call, so no delegate is invoked before SetMessageEvent has stored
        /// one.
        /// </summary>
        private bool messageEventEnabled = false;

        public enum Message
        {
            Information,
            Warning,
            Error
        }

        private MessageTextEventHandler messageTextEvent;

        //===========================================================================
        // Constructor
        //===========================================================================
        private SytemMessageData()
        {
            // The constructor is private, so the only instance comes from Instance; the flag
            // starts false until SetMessageEvent runs.
            messageEventEnabled = false;
        }

        //===========================================================================
        // Write a message text in the colour of its message type
        //===========================================================================
        public void Text(string szText, Message message)
        {
            try
            {
                // The colour strings start empty and stay empty for a message type outside the
                // three cases.
                string szRed = string.Empty;
                string szGreen = string.Empty;
                string szBlue = string.Empty;
                int red, green, blue;
                Color colour;

                switch (message)
                {
                    case Message.Information:
                        CALVERENRegistry.Instance.GetMessagePadInformationColourRed(ref szRed);
                        CALVERENRegistry.Instance.GetMessagePadInformationColourGreen(ref szGreen);
                        CALVERENRegistry.Instance.GetMessagePadInformationColourBlue(ref szBlue);
                        break;

                    case Message.Warning:
                        CALVERENRegistry.Instance.GetMessagePadWarningColourRed(ref szRed);
                        CALVERENRegistry.Instance.GetMessagePadWarningColourGreen(ref szGreen);
                        CALVERENRegistry.Instance.GetMessagePadWarningColourBlue(ref szBlue);
                        break;

                    case Message.Error:
                        CALVERENRegistry.Instance.GetMessagePadErrorColourRed(ref szRed);
                        CALVERENRegistry.Instance.GetMessagePadErrorColourGreen(ref szGreen);
                        CALVERENRegistry.Instance.GetMessagePadErrorColourBlue(ref szBlue);
                        break;

                    default:
                        break;
                }

                // TryParse sets a component to 0 when its string is empty or not a number, so a
                // missing registry value gives black rather than an error. Color.FromArgb throws
                // for a value outside 0 to 255, and that exception skips the log write and the
                // event below.
                int.TryParse(szRed, out red);
                int.TryParse(szGreen, out green);
                int.TryParse(szBlue, out blue);

                colour = Color.FromArgb(red, green, blue);

                // The log receives the text before the pad, whether or not a handler is
                // registered.
                SystemMessageLog.SystemMessageLog.Instance.Write(szText);
				
                if (messageEventEnabled == true)
                {
                    MessageTextEventArgs messageTextEventArgs = new MessageTextEventArgs(szText, colour);
                    // The handler runs synchronously on the calling thread, which may be a worker
                    // thread; any switch to the UI thread is left to the handler.
                    messageTextEvent(this, messageTextEventArgs);
                }				
            }
            catch(Exception ex)
            {
                ExceptionLog.Instance.Write("SystemMessageData.Text(string szText, Message message)", ex);
            }
        }

        //===========================================================================
        // Write a divider line in the colour of its message type
        //===========================================================================
        public void Divider(Message message)
        {
            try
            {
                string szRed = string.Empty;
                string szGreen = string.Empty;
                string szBlue = string.Empty;
                int red, green, blue;
                Color colour;

                switch (message)
                {
                    case Message.Information:
                        CALVERENRegistry.Instance.GetMessagePadInformationColourRed(ref szRed);
                        CALVERENRegistry.Instance.GetMessagePadInformationColourGreen(ref szGreen);
                        CALVERENRegistry.Instance.GetMessagePadInformationColourBlue(ref szBlue);
                        break;

                    case Message.Warning:
                        CALVERENRegistry.Instance.GetMessagePadWarningColourRed(ref szRed);
                        CALVERENRegistry.Instance.GetMessagePadWarningColourGreen(ref szGreen);
                        CALVERENRegistry.Instance.GetMessagePadWarningColourBlue(ref szBlue);
                        break;

                    case Message.Error:
                        CALVERENRegistry.Instance.GetMessagePadErrorColourRed(ref szRed);
                        CALVERENRegistry.Instance.GetMessagePadErrorColourGreen(ref szGreen);
                        CALVERENRegistry.Instance.GetMessagePadErrorColourBlue(ref szBlue);
                        break;

                    default:
                        break;
                }

                // Unlike Text, Convert.ToInt32 throws on an empty or non-numeric string. A missing
                // colour value therefore stops the divider from reaching the log or the pad, and
                // the exception is logged instead.
                red = Convert.ToInt32(szRed);
                green = Convert.ToInt32(szGreen);
                blue = Convert.ToInt32(szBlue);

                colour = Color.FromArgb(red, green, blue);

                string szMessage = "--------------------------------";

                SystemMessageLog.SystemMessageLog.Instance.Write(szMessage);
				
                if (messageEventEnabled == true)
                {
                    MessageTextEventArgs messageTextEventArgs = new MessageTextEventArgs(szMessage, colour);
                    messageTextEvent(this, messageTextEventArgs);
                }				
            }
            catch(Exception ex)
            {
                ExceptionLog.Instance.Write("SystemMessageData.Text(string szText, Message message)", ex);
            }
        }

        //===========================================================================
        // Get managed instance
        //===========================================================================
        public static SytemMessageData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SytemMessageData();
                }

                return instance;
            }
        }

        public void SetMessageEvent(MessageTextEventHandler messageEvent)
        {
            try
            {    
                // The flag and the handler are set together; a later call replaces the previous
                // handler rather than adding to it.
                messageEventEnabled = true;
                messageTextEvent = new MessageTextEventHandler(messageEvent);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SystemMessageData.SetMessageEvent()", ex);
            }
        }
    }
}
