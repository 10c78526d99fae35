using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the friends window: an invite row with its select toggle, or a ranking row.
/// </summary>
public class CellUserInfo : MonoBehaviour {

	public RawImage m_imgPhoto;
	public Text     m_txtName;
	public Text     m_txtRank;
	public Text     m_txtScore;
	public Toggle   m_toggleSelect;

	public void setUserInfo(InviteFriends owner, Texture photo, string name, string id)
	{
		if (photo != null)
			setUserPhoto(photo);
		m_txtName.text = name;
		m_txtRank.gameObject.SetActive(false);
		m_txtScore.gameObject.SetActive(false);
		m_toggleSelect.gameObject.SetActive(true);

		// Rows are reused, so the toggle answers only for the friend shown now.
		m_toggleSelect.onValueChanged.RemoveAllListeners();
		m_toggleSelect.onValueChanged.AddListener(delegate(bool isOn) { owner.addFriend(id, isOn); });
	}

	public void setUserPhoto(Texture photo)
	{
		m_imgPhoto.texture = photo;
	}

	public void setUserRank(Texture photo, string name, string rank, string score)
	{
		if (photo != null)
			setUserPhoto(photo);
		m_txtName.text = name;
		m_txtRank.text = rank;
		m_txtScore.text = score;
		m_txtRank.gameObject.SetActive(true);
		m_txtScore.gameObject.SetActive(true);
		m_toggleSelect.gameObject.SetActive(false);
	}
}
