/*
 * Registers the scene's InviteFriends panel in GameStateManager.m_friends when this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;	

public class InviteUI : UnityEngine.MonoBehaviour
{
    public InviteFriends wndInvite;

    void Start()
    {
        GameStateManager.m_friends = wndInvite;
    }
}
