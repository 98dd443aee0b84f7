/*
 * Holds four calibration and despatch dates for a device, plus a single shared status flag for
 * setup. SetupData's log text reads the modem serial number and CalSafeDate from the
 * SetupStateData singleton, not from its own fields. Constructors and CalSafeData.Clear send any
 * exception to the ExceptionLog singleton instead of rethrowing it.
 */
namespace ValtaVan.CALVERENData
{
    using System;

    public class CalSafeData
    {
        private DateTime despatchDate;
        private DateTime calSafeDate;
        private DateTime calibrationValidToDate;
        private DateTime calibrationExpiryDate;

        /// <summary>
        /// A parameterless DateTime is DateTime.MinValue (year 1, Unspecified kind), so a new
        /// object starts with different values than one that has been cleared.
        /// </summary>
        public CalSafeData()
        {
            try
            {
                this.despatchDate = new DateTime();
                this.calSafeDate = new DateTime();
                this.calibrationValidToDate = new DateTime();
                this.calibrationExpiryDate = new DateTime();
            }
            catch (Exception exc)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("public CalSafeData()", exc);
            }
        }

        public void Clear()
        {
            try
            {
                // Despite the variable name, this is the fixed Unix epoch, 1970-01-01 00:00 UTC,
                // not the current time; all four dates are reset to it.
                DateTime utcNow = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                this.despatchDate = utcNow;
                this.calSafeDate = utcNow;
                this.calibrationValidToDate = utcNow;
                this.calibrationExpiryDate = utcNow;
            }
            catch (Exception exc)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("public void Clear()", exc);
            }
        }

        public DateTime DespatchDate
        {
            get { return this.despatchDate; }
            set { this.despatchDate = value; }
        }
        public DateTime CalSafeDate
        {
            get { return this.calSafeDate; }
            set { this.calSafeDate = value; }
        }
        public DateTime CalibrationValidToDate
        {
            get { return this.calibrationValidToDate; }
            set { this.calibrationValidToDate = value; }
        }
        public DateTime CalibrationExpiryDate
        {
            get { return this.calibrationExpiryDate; }
            set { this.calibrationExpiryDate = value; }
        }
    }

    public class SetupData
    {
        private static SetupData instance;

        private bool status;

        private SetupData()
        {
            try
            {
                status = false;
            }
            catch (Exception exc)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("private SetupData()", exc);
            }
        }

        /// <summary>
        /// The instance is created on first access and then reused, so all callers share one status
        /// value; Clear resets that value without replacing the instance.
        /// </summary>
        public static SetupData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SetupData();
                }
                return instance;
            }
        }

        public void Clear()
        {
            status = false;
        }

        public bool Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        // для записи в лог
        public string Log
        {
            get
            {
                string log = "\n" + "Модем: " + SetupStateData.Instance.ModemData.SerialNumber + ";";
                // The stored value is read as seconds after the epoch, so 86400 gives 1970-01-02;
                // .Date drops the time of day, though default formatting still prints midnight.
                DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                DateTime dt2 = dt.Date.AddSeconds(ValtaVan.CALVERENData.SetupStateData.Instance.CalSafeData.CalSafeDate);
                log += "\n" + "  CalSafeDate: " + dt2.Date + ";";
                return log;
            }
        }
    }
}
