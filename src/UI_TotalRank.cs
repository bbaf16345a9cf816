/*
 * Loads the player's score and rank on every leaderboard in m_LeaderboardIDs, and shows them
 * beside a score list taken from the first board. UpdateLeaderboardRankAll clears PlayerInfo's
 * three lists, adds placeholders and asks Social for each board's scores. Each callback writes its
 * own board's slot through the captured index, then redraws both labels. RefreshUI also runs right
 * after the requests go out, so the labels first show the placeholders and are redrawn as each
 * board's scores land.
 */
using System.Text;
using Packet;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Ranking screen. Loads every leaderboard in m_LeaderboardIDs: the player's score and rank on each
/// go to PlayerInfo.m_LeaderboardScores/m_LeaderboardRanks (same order), and the scores of the
/// first board fill PlayerInfo.m_RankingList.
/// </summary>
public class UI_TotalRank : MonoBehaviour
{
    public string[] m_LeaderboardIDs;
    public UILabel m_MyRankLabel;
    public UILabel m_RankingListLabel;

    public void UpdateLeaderboardRankAll()
    {
        PlayerInfo info = PlayerInfo.Instance;
        info.m_LeaderboardScores.Clear();
        info.m_LeaderboardRanks.Clear();
        info.m_RankingList.Clear();

        // Boards the player has no score on keep 0 and "-".
        for (int i = 0; i < m_LeaderboardIDs.Length; ++i)
        {
            // Placeholders make both lists as long as m_LeaderboardIDs up front, so callbacks can
            // write by index in whatever order they arrive.
            info.m_LeaderboardScores.Add(0);
            info.m_LeaderboardRanks.Add("-");
        }

        for (int i = 0; i < m_LeaderboardIDs.Length; ++i)
        {
            // A fresh copy on each pass, because the lambda would otherwise capture the shared
            // loop variable and every callback would see its final value.
            int nBoard = i;
            Social.LoadScores(m_LeaderboardIDs[i], (IScore[] scores) =>
            {
                OnLoadScores(nBoard, scores);
            });
        }
        RefreshUI();
    }

    private void OnLoadScores(int a_nBoard, IScore[] a_Scores)
    {
        PlayerInfo info = PlayerInfo.Instance;
        if (a_Scores != null)
        {
            foreach (IScore score in a_Scores)
            {
                if (score.userID == Social.localUser.id)
                {
                    info.m_LeaderboardScores[a_nBoard] = (int)score.value;
                    info.m_LeaderboardRanks[a_nBoard] = score.rank.ToString();
                }

                // Every score on the first board, the player's own included, becomes a ranking
                // entry that carries only its score.
                if (a_nBoard == 0)
                {
                    FriendSimpleInfo entry = new FriendSimpleInfo();
                    entry.m_iScore = (int)score.value;
                    info.m_RankingList.Add(entry);
                }
            }
        }

        if (a_nBoard == 0)
            info.m_RankingList.Sort(info.RankingScoreCompare);

        RefreshUI();
    }

    private void RefreshUI()
    {
        PlayerInfo info = PlayerInfo.Instance;

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < info.m_LeaderboardScores.Count; ++i)
        {
            if (sb.Length > 0)
                sb.Append('\n');
            sb.Append(info.m_LeaderboardRanks[i]).Append(" : ").Append(info.m_LeaderboardScores[i]);
        }
        m_MyRankLabel.text = sb.ToString();

        sb.Length = 0;
        for (int i = 0; i < info.m_RankingList.Count; ++i)
        {
            if (sb.Length > 0)
                sb.Append('\n');
            sb.Append(i + 1).Append(". ").Append(info.m_RankingList[i].m_iScore);
        }
        m_RankingListLabel.text = sb.ToString();
    }
}
