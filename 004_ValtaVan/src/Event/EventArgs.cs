/*
 * Defines the payload classes that go with the application's events: each derives from
 * System.EventArgs and only stores its constructor arguments in public fields. A sender builds one
 * of these and passes it with the event, and handlers read the fields directly. Because the fields
 * are public and writable, a handler may also change them. Nothing here validates input, so null
 * strings or a null list are stored unchanged and reach every handler as given.
 */
using System;
using System.Collections.Generic;

using CALVERENCommon.CommonData;
using CALVERENCommon.CALVERENOptionData;

namespace ValtaVan.Event
{
    //Events for setting a User
    public class UserEventArgs : EventArgs
    {
        public User mUser;
        public UserEventArgs(User user)
        {
            mUser = user;
        }
    }

    //Events for simple text
    public class MessageTextEventArgs : EventArgs
    {
        public string mszText;
        /// <summary>
        /// The colour travels with the text, and the constructor requires both, so there is no
        /// default colour.
        /// </summary>
        public System.Drawing.Color mColor;

        public MessageTextEventArgs(string szText, System.Drawing.Color color)
        {
            mszText = szText;
            mColor = color;
        }
    }

    //Events for setting the date format
    public class DateTimeEventArgs : EventArgs
    {
        /// <summary>
        /// Old and new values come as pairs, format and time zone together, so one event can report
        /// a change to either; the time zones are plain strings and are not checked here.
        /// </summary>
        public DateFormat mOldFormat;
        public DateFormat mNewFormat;
        public string mOldTimeZone;
        public string mNewTimeZone;
        public DateTimeEventArgs(DateFormat oldFormat, DateFormat newFormat, string szOldTimeZone, string szNewTimeZone)
        {
            mOldFormat = oldFormat;
            mNewFormat = newFormat;
            mOldTimeZone = szOldTimeZone;
            mNewTimeZone = szNewTimeZone;
        }
    }

    //Events for setting the depth unit
    public class DepthEventArgs : EventArgs
    {
        public DepthFormat mOldFormat;
        public DepthFormat mNewFormat;
        public DepthEventArgs(DepthFormat oldFormat, DepthFormat newFormat)
        {
            mOldFormat = oldFormat;
            mNewFormat = newFormat;
        }
    }

    //Event for setting a Filter
    public class FilterEventArgs : EventArgs
    {
        public string mszText;
        public FilterEventArgs(string szText)
        {
            mszText = szText;
        }
    }

    //Event for setting a Survey Details
    public class SurveyDetailsEventArgs : EventArgs
    {
        public string mszText;
        /// <summary>
        /// The delete flag and the timestamp are stored exactly as passed; this class attaches no
        /// behaviour to them.
        /// </summary>
        public bool mbDeleteData;
        public DateTime mDateTime;
        public SurveyDetailsEventArgs(string szText, bool bDeleteData, DateTime dateTime)
        {
            mszText = szText;
            mbDeleteData = bDeleteData;
            mDateTime = dateTime;
        }
    }

    //Event for setting a Survey Import
    public class SurveyImportEventArgs : EventArgs
    {
        public string mszSurveyReference;
        public string mszSerialNumber;
        public DateTime mDateTime;
        public SurveyImportEventArgs(string szSurveyReference, string szSerialNumber, DateTime dateTime)
        {
            mszSurveyReference = szSurveyReference;
            mszSerialNumber = szSerialNumber;
            mDateTime = dateTime;
        }
    }

    //Event for setting a Configuration Setting
    public class SettingEventArgs : EventArgs
    {
        public MenuConfigurationValue mMenuConfigurationValue;
        public SettingEventArgs(MenuConfigurationValue menuConfigurationValue)
        {
            mMenuConfigurationValue = menuConfigurationValue;
        }
    }

    //Event for setting an output file
    public class OutputEventArgs : EventArgs
    {
        public string mszFile;
        public OutputEventArgs(string szFile)
        {
            mszFile = szFile;
        }
    }

    //Event for setting a list of Users to broadcast to
    public class MessageToEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor keeps the caller's list reference rather than a copy, so adding or
        /// removing names after the event is raised changes what handlers see.
        /// </summary>
        public List<string> mszUsers;
        public MessageToEventArgs(List<string> szUsers)
        {
            mszUsers = szUsers;
        }
    }

    //Event for Register MRX
    public class RegisterEventArgs : EventArgs
    {
        public string mszSerialNumber;
        /// <summary>
        /// Both dates stay strings; nothing here parses or checks them, so any text, including an
        /// empty string, reaches the handler.
        /// </summary>
        public string mszRegistrationDate;
        public string mszPurchaseDate;
        
        public RegisterEventArgs(string szSerialNumber, string szRegistrationDate, string szPurchaseDate)
        {
            mszSerialNumber = szSerialNumber;
            mszRegistrationDate = szRegistrationDate;
            mszPurchaseDate = szPurchaseDate;
        }
    }
    
    //Events for simple text
    public class ReferenceEventArgs : EventArgs
    {
        public string mszReference;
        public ReferenceEventArgs(string szReference)
        {
            mszReference = szReference;
        }
    }

    //Events for setting the distance from previous GPS point
    public class GpsDistanceEventArgs : EventArgs
    {
        /// <summary>
        /// Only the choice is carried; this class calculates no distance.
        /// </summary>
        public bool mbRelativeToPreviousPoint;
        public GpsDistanceEventArgs(bool bRelativeToPreviousPoint)
        {
            mbRelativeToPreviousPoint = bRelativeToPreviousPoint;
        }
    }

}
