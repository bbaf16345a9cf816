using System.Text;
using MatchUp.UI;
using Packet;
using UnityEngine;

/// <summary>
/// Lists the accounts that UIManager.ShowSelectAccountUI hands over (the model is an object[]).
/// </summary>
public class UISelectYourAccount : MVController
{
    public UILabel m_AccountListLabel;

    protected override void RefreshUI()
    {
        StringBuilder sb = new StringBuilder();
        object[] accounts = m_model as object[];
        if (accounts != null)
        {
            for (int i = 0; i < accounts.Length; ++i)
            {
                if (sb.Length > 0)
                    sb.Append('\n');
                sb.Append(i + 1).Append(". ");

                // Server accounts show their user id and platform id ("0" for a guest).
                SyncResult.ACCOUNT account = accounts[i] as SyncResult.ACCOUNT;
                if (account != null)
                    sb.Append(account.USER_ID).Append(" (").Append(account.PLATFORM_ID).Append(')');
                else
                    sb.Append(accounts[i]);
            }
        }
        m_AccountListLabel.text = sb.ToString();
    }
}
