/*
 * Puts the player into a two-seat Photon room. Start joins a random room unless already in one,
 * and a failed join creates a visible room for two. Each Update loads Game once the room holds two
 * players. LeaveGame leaves and returns to MainNetwork.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaitingRoom : MonoBehaviour
{
    void Start()
    {
        //////////////////quick match: not in a room yet
        if (PhotonNetwork.room == null)
        {
            PhotonNetwork.JoinRandomRoom();
        }
    }

    void Update()
    {
        if (PhotonNetwork.room != null && PhotonNetwork.room.playerCount == 2)
        {
            PhotonNetwork.LoadLevel("Game");
        }
    }

    void OnPhotonRandomJoinFailed()
    {
        Debug.Log("OnPhotonRandomJoinFailed");
        RoomOptions options = new RoomOptions() { IsVisible = true, MaxPlayers = 2 };
        PhotonNetwork.CreateRoom(null, options, TypedLobby.Default);
    }

    public void LeaveGame()
    {
        PhotonNetwork.LeaveRoom();
        SceneManager.LoadScene("MainNetwork");
    }
}
