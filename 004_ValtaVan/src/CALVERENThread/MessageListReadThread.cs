using System;
using System.Data;
using System.Threading;
using CALVERENCommon.ExceptionLog;
using ValtaVan.SystemMessageData;
using CALVERENCommon.LanguageData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CommonData;
using ValtaVan.UserAccountForm;
using ValtaVan.CALVERENData;
using CALVERENCommon.WebServiceInterface;

namespace ValtaVan.CALVERENThread
{
	public class MessageListReadThread
	{
		/// <summary>
		/// column holding the id of the message list record
		/// </summary>
		private const int COL_ID = 0;
		/// <summary>
		/// column holding the id of the message itself
		/// </summary>
		private const int COL_MESSAGE_ID = 1;
		/// <summary>
		/// column holding the status of the message
		/// </summary>
		private const int COL_STATUS = 3;

		/// <summary>
		/// this event identifies a thread stopping
		/// </summary>
		private ManualResetEvent _eventStop;
		/// <summary>
		/// this event identifies a thread to have stopped
		/// </summary>
		private ManualResetEvent _eventStopped;
		/// <summary>
		/// the form that is to receive messages from this thread
		/// </summary>
		private UserAccountForm.UserAccountForm _userAccountForm;

		/// <summary>
		/// class constructor
		/// </summary>
		/// <param name="eventStop">this event identifies a thread stopping</param>
		/// <param name="eventStopped">this event identifies a thread to have stopped</param>
		/// <param name="form">the form that is to receive messages from this thread</param>
		public MessageListReadThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, UserAccountForm.UserAccountForm form)
		{
			_eventStop = eventStop;
			_eventStopped = eventStopped;
			_userAccountForm = form;
		}

		/// <summary>
		/// run the thread
		/// </summary>
		public void Run() 
		{
			try
			{
				string messageText = LanguageData.Instance.GetTagFromName("MessageText", "MessageListReadThreadStarted");
				SytemMessageData.Instance.Text(messageText, SytemMessageData.Message.Information);
				
				ReadMessageList();
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("MessageListReadThread.Run", ex);
			}
			finally
			{
				string messageText = LanguageData.Instance.GetTagFromName("MessageText", "MessageListReadThreadFinished");
				SytemMessageData.Instance.Text(messageText, SytemMessageData.Message.Information);
				SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

				if (_userAccountForm != null && _userAccountForm.IsHandleCreated)
				{
					_userAccountForm.Invoke(_userAccountForm.mReadMessageListThreadFinished);
				}
			}
		}

		/// <summary>
		/// read the message list
		/// </summary>
		private void ReadMessageList()
		{
			try
			{
				MessageListData.Instance.Clear();
				
				User user = new User();
				user.ReadFromRegistry();

				MessageListData.Instance.FilesToRecover = false;

				string error = string.Empty;

				// read the messages for the user from the database
				DataTable dtMessages = new DataTable();
				dtMessages.TableName = "MessageList";
				WebServiceInterface.Instance.GetAllMessageToRecordsForUser(user.UserName, ref dtMessages, ref error);
				if (!string.IsNullOrEmpty(error))
				{
					SytemMessageData.Instance.Text(error, SytemMessageData.Message.Information);
					return;
				}

				// get the date format from the registry
				DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();

				foreach (DataRow row in dtMessages.Rows)
				{
					// if the message is an empty file indicator then set the warning to the user
					if (string.Compare(row[COL_STATUS].ToString(), CALVERENMessageStatus.HasFilesToRecover) == 0)
					{
						MessageListData.Instance.FilesToRecover = true;
						continue;
					}

					int id = Convert.ToInt32(row[COL_MESSAGE_ID]);
					string messageFrom = string.Empty;
					string messageTo = string.Empty;
					int year = 0;
					int month = 0;
					int day = 0;
					int hour = 0;
					int minute = 0;
					int second = 0;
					string messageSubject = string.Empty;
					string messageBody = string.Empty;
					error = string.Empty;
					int rowCount = WebServiceInterface.Instance.GetMessageRecordForID(id, ref messageTo, ref messageFrom, ref day, ref month, ref year, ref hour, ref minute, ref second, ref messageSubject, ref messageBody, ref error);
					if (rowCount < 1 || !string.IsNullOrEmpty(error))
					{
						if (!string.IsNullOrEmpty(error))
						{
							SytemMessageData.Instance.Text(error, SytemMessageData.Message.Information);
						}
						continue;
					}

					// build the message list entry
					MessageListRecord entry = new MessageListRecord();
					entry.From = messageFrom;
					entry.Subject = messageSubject;

					Date messageDate = new Date((byte)day, (byte)month, (Int16)year);
					string strDate = messageDate.ConvertDateToString(dateFormat);

					string strTime = string.Format("{0}:{1}:{2}", 
						hour.ToString(CALVERENCommon.CommonData.Date.TIME_FORMAT), 
						minute.ToString(CALVERENCommon.CommonData.Date.TIME_FORMAT), 
						second.ToString(CALVERENCommon.CommonData.Date.TIME_FORMAT));

					entry.DateTimeStamp = strDate + " " + strTime;
					entry.Status = row[COL_STATUS].ToString();
					entry.ID = Convert.ToInt32(row[COL_ID]);
					entry.MessageID = id;

					// put the body in the list item save creating another temporary record to hold it all
					entry.Body = messageBody;

					MessageListData.Instance.MessageList.Add(entry);
				}
				dtMessages.Clear();
			}
			catch (Exception ex)
			{
				ExceptionLog.Instance.Write("MessageListReadThread.LoadMessageList - Failed reading message list from database, ", ex);
			}
		}

		/// <summary>
		/// check whether this thread has been requested to stop
		/// </summary>
		/// <returns>true if the thread has been requested to stop, otherwise false</returns>
		private bool CheckForStop()
		{
			try
			{
				if (_eventStop.WaitOne(0, true))
				{
					_eventStopped.Set();
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				// log, but ignore the error as we cannot really do anything else here
				ExceptionLog.Instance.Write("MessageListReadThread.CheckForStop", ex);
				return false;
			}
		}
	}
}
