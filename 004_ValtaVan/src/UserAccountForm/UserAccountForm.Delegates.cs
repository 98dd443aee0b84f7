/*
 * Declares the signatures of the message and warranty list readers' finish handlers, and enables
 * the recover button from MessageListData's FilesToRecover flag.
 */
using System.Windows.Forms;
using CALVERENCommon;
using CALVERENCommon.LanguageData;
using ValtaVan.CALVERENData;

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
