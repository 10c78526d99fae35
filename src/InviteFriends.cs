/*
 * Shows a Facebook panel that lists friends page by page for inviting, or a score ranking,
 * choosing the mode from GameStateManager.m_nUIIndex. Each time it is enabled it sets the title
 * and Invite button, then either sends FBGraph requests (the first time, when friends are not
 * loaded yet) or redraws from GameStateManager.Friends and Scores. Row cells are made from
 * m_prefab once per user ID and cached in m_contentsList, so every redraw hides all cached cells
 * and turns back on only those it places. Missing pictures load asynchronously into
 * GameStateManager.FriendImages and are pushed into the cached cell when they arrive. addFriend
 * tracks the selected IDs that OnClickInvite sends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine.UI;
using System;

public class InviteFriends : MonoBehaviour
{

    public GameObject m_prefab;
    public GameObject m_objParent;
    public Button m_btnInvite;
    public Text m_txtTitle;

    public GameObject m_wndPage;
    public Button m_btnNext;
    public Button m_btnPre;
    public Text m_txtPage;
    

    private int m_nTotalPage;
    private int m_nPage;

    /// <summary>
    /// Cells keyed by user ID and shared by both modes, so a user's row object is reused across
    /// pages and redraws instead of being instantiated again.
    /// </summary>
    Dictionary<string, CellUserInfo> m_contentsList = new Dictionary<string, CellUserInfo>();

    /// <summary>
    /// IDs chosen for invitation; addFriend keeps them free of duplicates.
    /// </summary>
    List<string> m_listFriends = new List<string>();

    /// <summary>
    /// Rows per page; OnLoginComplete sets it back to 10 on every opening.
    /// </summary>
    private int m_nPageCount = 10;

        public void OnEnable()
        {
            GameStateManager.m_bShowInviteView = true;
            // Stores this instance in shared state before any drawing happens.
            GameStateManager.m_friends = this;
            if (GameStateManager.m_nUIIndex == 0)
            {
                m_btnInvite.gameObject.SetActive(true);
                // Stays disabled until addFriend selects at least one friend.
                m_btnInvite.interactable = false;

                m_txtTitle.text = "Invite Friends";
            }
            else
            {
                m_btnInvite.gameObject.SetActive(false);
                m_txtTitle.text = "User Ranking";
            }
            OnLoginComplete();
        }

        void OnLoginComplete()
        {
            // Every opening starts again at the first page.
            m_nPage = 0;
            m_nPageCount = 10;

            // Without a login the panel closes itself, after OnEnable has already set the title
            // and button.
            if (!FB.IsLoggedIn)
            {
                gameObject.SetActive(false);
                return;
            }

            // On the first opening, four FBGraph requests are sent and nothing is drawn here; once
            // friends are loaded, the panel redraws straight from cached data.
            if (!GameStateManager.m_bLoadedFriends)
            {
                FBGraph.GetPlayerInfo();

                FBGraph.GetFriends();   

                FBGraph.GetInvitableFriends();

                FBGraph.GetScores();
            }
            else
            {
                RedrawUI();
            }
        }

        public void showLog(string strLog)
        {

        }

        public void RedrawUI()
        {
            CellUserInfo cc;
            // All cached cells are hidden first so rows from another page or mode do not stay
            // visible; showFriends and showRanking reactivate only the ones they lay out.
            foreach (KeyValuePair<string, CellUserInfo> v in m_contentsList)
            {
                cc = v.Value;
                cc.gameObject.SetActive(false);
            }

            // Ceiling division with a floor of one: 23 friends at 10 per page gives (23 + 9) / 10
            // = 3 pages, and 0 friends still gives 1, so page index 0 stays valid and the label
            // reads "1/1".
            m_nTotalPage = Math.Max(1, (GameStateManager.Friends.Count + m_nPageCount - 1) / m_nPageCount);
            if (GameStateManager.m_nUIIndex == 0)
            {
                showFriends();
            }
            else if (GameStateManager.m_nUIIndex == 1)
            {
                showRanking();
            }
        }

        /// <summary>
        /// The index is clamped so it never passes m_nTotalPage - 1, but the buttons and page are
        /// refreshed even when it did not move.
        /// </summary>
        public void NextPage()
        {
            if (m_nPage + 1 < m_nTotalPage)
            {
                m_nPage++;
            }

            changeInfo();
            RedrawUI();
        }

        public void PrePage()
        {
            // Stops at the first page; pressing Previous there only redraws.
            if (m_nPage > 0)
            {
                m_nPage--;
            }
            changeInfo();
            RedrawUI();
        }

        /// <summary>
        /// Disables Previous on the first page and Next on the last, so with a single page both are
        /// off. The label is 1-based: m_nPage 2 of 3 shows "3/3".
        /// </summary>
        private void changeInfo()
        {
            if (m_nPage == 0)
            {
                m_btnPre.interactable = false;
            }
            else
            {
                m_btnPre.interactable = true;
            }

            if (m_nPage == m_nTotalPage - 1)
            {
                m_btnNext.interactable = false;
            }
            else
            {
                m_btnNext.interactable = true;
            }
            m_txtPage.text = string.Format("{0}/{1}", m_nPage + 1, m_nTotalPage);
        }

        private void showFriends()
        {
            // Page controls show only in friends mode; sortRanking hides them.
            m_wndPage.SetActive(true);
            changeInfo();

            // Page 1 at 10 per page covers list indices 10 to 19.
            int nPageStartIndex = m_nPage * m_nPageCount;
            int nPageEndIndex = nPageStartIndex + m_nPageCount;

            int nCellHeight = 91;
            int nCellWidth = 756;

            CellUserInfo cell;
            Texture pictureFriend;

            RectTransform viewObjTransform = m_objParent.GetComponent<RectTransform>();
            // The content is sized for a full page even when the last page is shorter: 10 × (91 +
            // 5) = 960 units high.
            viewObjTransform.sizeDelta = new Vector2(nCellWidth, m_nPageCount * (nCellHeight + 5));

            int cellIndex = 0;
            for (int i = nPageStartIndex; i < nPageEndIndex; ++i)
            {
                // On a partial last page the loop ends at the end of the list, and the remaining
                // steps are skipped by returning.
                if (i >= GameStateManager.Friends.Count)
                {
                    return;
                }

                // Each friend entry is a dictionary read for "first_name" and "id"; a missing key
                // throws.
                Dictionary<string, object> friend = GameStateManager.Friends[i] as Dictionary<string, object>;
                string friendName = friend["first_name"] as string;
                string friendID = friend["id"] as string;

                if (m_contentsList.ContainsKey(friendID))
                {
                    cell = m_contentsList[friendID];
                }
                else
                {
                    GameObject objList = Instantiate(m_prefab) as GameObject;
                    
                    cell = objList.GetComponent<CellUserInfo>();
                    m_contentsList.Add(friendID, cell);
                }

                cell.gameObject.SetActive(true);
                RectTransform cellTransform = cell.gameObject.GetComponent<RectTransform>();
                cell.gameObject.transform.SetParent(m_objParent.transform);
                // Anchors and pivot at the top-left let each row sit cellIndex × 96 units below
                // the top, so the third row is at y = -192. Scale is reset to 1 after reparenting.
                cellTransform.anchorMax = cellTransform.anchorMin = cellTransform.pivot = new Vector2(0, 1);
                cellTransform.anchoredPosition = new Vector2(0, -cellIndex * (nCellHeight + 5));
                cellTransform.localScale = new Vector3(1, 1, 1);
                
                if (GameStateManager.FriendImages.ContainsKey(friendID))
                {
                    pictureFriend = GameStateManager.FriendImages[friendID];
                }
                else
                {
                    string strURL = GraphUtil.DeserializePictureURL(friend);
                    // The callback runs later: it adds or overwrites the picture in FriendImages,
                    // then finds the cell again by ID in m_contentsList, where it was already
                    // registered above.
                    GraphUtil.LoadImgFromURL(friendID, strURL, delegate(Texture pictureFriend1, string friendID1)
                    {
                        if (pictureFriend1 != null)
                        {
                            if (!GameStateManager.FriendImages.ContainsKey(friendID1))
                            {
                                GameStateManager.FriendImages.Add(friendID1, pictureFriend1);
                            }
                            else
                            {
                                GameStateManager.FriendImages[friendID1] = pictureFriend1;
                            }
                            CellUserInfo cell1 = m_contentsList[friendID1];
                            cell1.setUserPhoto(pictureFriend1);
                        }
                    });
                    // For now the row is drawn with no picture; the callback sets the photo once
                    // it loads.
                    pictureFriend = null;
                }                    
              
                cell.setUserInfo(this, pictureFriend, friendName, friendID);

                // cellIndex counts rows on this page, while i indexes the whole friends list.
                ++cellIndex;
            }
        }

        /// <summary>
        /// Score entries sorted highest first, rebuilt on every ranking draw.
        /// </summary>
        List<object> m_rankList = new List<object>();

        /// <summary>
        /// Copies every entry from GameStateManager.Scores and sorts it by GetScoreFromEntry.
        /// Comparing p2 to p1 reverses the order, so scores 5, 12, 8 become 12, 8, 5. List.Sort is
        /// not stable, so equal scores may come out in any order.
        /// </summary>
        void sortRanking()
        {
            m_wndPage.SetActive(false);
            m_rankList.Clear();

            for (int i = 0; i < GameStateManager.Scores.Count; ++i)
            {
                Dictionary<string, object> score = GameStateManager.Scores[i] as Dictionary<string, object>;
                m_rankList.Add(score);
            }

            m_rankList.Sort(
                  delegate(object p1, object p2)
                  {
                      Dictionary<string, object> p1Dic = p1 as Dictionary<string, object>;
                      Dictionary<string, object> p2Dic = p2 as Dictionary<string, object>;

                      int p1Int = GraphUtil.GetScoreFromEntry(p1Dic);
                      int p2Int = GraphUtil.GetScoreFromEntry(p2Dic);

                      return p2Int.CompareTo(p1Int);
                  });
        }

        /// <summary>
        /// The ranking has no paging: every sorted entry becomes one row in a single scrolling
        /// list.
        /// </summary>
        void showRanking()
        {
            sortRanking();
            //ranking
            bool bPost = false;
            int nCellHeight = 91;
            int nCellWidth = 756;
            CellUserInfo cell;
            Texture pictureFriend;

            RectTransform viewObjTransform = m_objParent.GetComponent<RectTransform>();
            // The height follows the entry count: 4 entries give 4 × 96 = 384.
            viewObjTransform.sizeDelta = new Vector2(nCellWidth, m_rankList.Count * (nCellHeight + 5));

            for (int i = 0; i < m_rankList.Count; ++i)
            {
                Dictionary<string, object> score = m_rankList[i] as Dictionary<string, object>;
                // Each entry must hold a "user" dictionary with "name" and "id", or the cast or
                // lookup throws.
                Dictionary<string, object> user = (Dictionary<string, object>)score["user"];
                string userName = user["name"] as string;
                string strID = user["id"] as string;
                int nScore = GraphUtil.GetScoreFromEntry(score);

                // For the logged-in player's own row, a higher local high score replaces the shown
                // value and flags a post. An equal or lower one leaves bPost false.
                if (strID == AccessToken.CurrentAccessToken.UserId)
                {
             
                    if (GameStateManager.HighScore > nScore)
                    {
                        nScore = GameStateManager.HighScore;
                        bPost = true;
                    }
                }

                if (m_contentsList.ContainsKey(strID))
                {
                    cell = m_contentsList[strID];
                }
                else
                {
                    GameObject objList = Instantiate(m_prefab) as GameObject;

                    cell = objList.GetComponent<CellUserInfo>();
                    m_contentsList.Add(strID, cell);
                }

                cell.gameObject.SetActive(true);
                RectTransform cellTransform = cell.gameObject.GetComponent<RectTransform>();
                cell.gameObject.transform.SetParent(m_objParent.transform);
                cellTransform.anchorMax = cellTransform.anchorMin = cellTransform.pivot = new Vector2(0, 1);
                cellTransform.anchoredPosition = new Vector2(0, -i * (nCellHeight + 5));
                cellTransform.localScale = new Vector3(1, 1, 1);

                if (GameStateManager.FriendImages.ContainsKey(strID))
                {
                    pictureFriend = GameStateManager.FriendImages[strID];
                }
                else
                {
                    // The callback sets the picture through the indexer, which adds or overwrites
                    // it, then updates the cached cell.
                    FBGraph.LoadFriendImgFromID(strID, delegate(Texture pictureTexture1)
                    {
                        if (pictureTexture1 != null)
                        {
                            GameStateManager.FriendImages[strID] = pictureTexture1;
                            CellUserInfo cell1 = m_contentsList[strID];
                            cell1.setUserPhoto(pictureTexture1);
                        }
                    });
                    pictureFriend = null;
                }

                // The rank is the 1-based position in the sorted list, so tied scores still get
                // different ranks.
                cell.setUserRank(pictureFriend, userName, (i + 1).ToString(), nScore.ToString());
            }

            if (bPost)
            {
                // Runs after the loop, so the post happens once per redraw at most.
                StartCoroutine(postScore());
            }
        }

        IEnumerator postScore()
        {
            // StartCoroutine runs up to the first yield at once, so PostScore is called during
            // showRanking itself.
            FBShare.PostScore(GameStateManager.HighScore, null);
            yield return 0;
        }

        public void responseInvite(bool bResult)
        {

        }

        /// <summary>
        /// Adds or removes one ID. Adding an existing ID or removing an absent one changes nothing.
        /// Invite is enabled only while at least one ID is selected.
        /// </summary>
        public void addFriend(string strUserID, bool bAdd)
        {
            if (bAdd)
            {
                if (!m_listFriends.Contains(strUserID))
                {
                    m_listFriends.Add(strUserID);
                }
            }
            else
            {
                if (m_listFriends.Contains(strUserID))
                {
                    m_listFriends.Remove(strUserID);
                }
            }

            if (m_listFriends.Count > 0)
            {
                m_btnInvite.interactable = true;
            }
            else
            {
                m_btnInvite.interactable = false;
            }
        }

        public void OnClickCancel()
        {
            if (Play_GUI.playgui != null)
            {
                // The game is unpaused only when the play GUI exists and its m_nPopIndex is 3.
                if (Play_GUI.playgui.m_nPopIndex == 3)
                {
                    GameAttribute.gameAttribute.pause = false;
                }
            }
            
            GameStateManager.m_bShowInviteView = false;
            gameObject.SetActive(false);
        }

        public void OnClickInvite()
        {
            // Sends the whole current selection in one request.
            FBRequest.RequestPlay(m_listFriends);
        }
}
