using System.Windows.Forms;
using CALVERENCommon;
using CALVERENCommon.LanguageData;
using CALVERENCommon.Handlers;
using ValtaVan.Common;
using ValtaVan.PcmData;
using ValtaVan.CALVERENData;
using ValtaVan.Calveren3DDataServer;
using CAS.Lib.RuleEngine;
using ValtaVan.ApplicationGrants;
using ValtaVan.BaseLine;
using ValtaVan.WS300Controls;
using ValtaVan.Monitor;

namespace ValtaVan.UserAccountForm
{
	public partial class UserAccountForm : UserControl
	{
		public delegate void ReadMessageListThreadFinished();
		public delegate void ReadExtendedWarrantyListThreadFinished();

		private void UpdateRecoverButton()
		{
			recoverButton.Enabled = CALVERENData.MessageListData.Instance.FilesToRecover;
		}
	}
}
