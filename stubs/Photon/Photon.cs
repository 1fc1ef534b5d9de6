// Stand-in for Photon PUN classic and the Photon cloud behind it: one client (the player at the console), a server
// in memory with its rooms, and the other player, who is not here. PUN's callbacks go by name to every live
// MonoBehaviour, a frame after the call. The other player's side is played through the stand-in calls at the end
// of PhotonNetwork (OtherPlayer...), which tests and the console make; the RPCs sent to it are kept in Sent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// PUN classic also has MasterClient and the buffered and via-server targets. This stub has only
/// these two.
/// </summary>
public enum PhotonTargets { All, Others }

/// <summary>
/// Empty here, unlike PUN, which names the causes of a disconnect.
/// </summary>
public enum DisconnectCause { }

public class PunRPC : Attribute
{
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
    public bool IsVisible = true;
    public byte MaxPlayers;
}

public class RoomInfo
{
    internal string roomName;
    internal int players;
    internal byte max;
    internal bool listed = true;

    public string name { get { return roomName; } }
    public int playerCount { get { return players; } }
    public byte maxPlayers { get { return max; } }
}

public class Room : RoomInfo
{
    internal bool selfIsMaster;

    public bool visible { get { return listed; } set { listed = value; } }
}

public class PhotonView : MonoBehaviour
{
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.Others || PhotonNetwork.room != null && PhotonNetwork.room.playerCount > 1)
            PhotonNetwork.Sent.Add(string.Join(" ", new object[] { methodName }.Concat(parameters)));
        if (target == PhotonTargets.All)
            Run(methodName, parameters);
    }

    internal bool Run(string methodName, object[] parameters)
    {
        foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>())
        {
            var method = Engine.Find(mb.GetType(), methodName);
            if (method != null && method.IsDefined(typeof(PunRPC), false))
                return Engine.Call(mb, methodName, parameters);
        }
        return false;
    }
}

public static class PhotonNetwork
{
    private static bool connected;
    private static readonly List<RoomInfo> rooms = new List<RoomInfo>();
    private static int roomsMade;

    /// <summary>The RPCs this client sent to the other player, newest last, as "Method arg arg".</summary>
    public static readonly List<string> Sent = new List<string>();

    static PhotonNetwork()
    {
        Engine.ResetHook += () =>
        {
            connected = false;
            rooms.Clear();
            Sent.Clear();
            room = null;
            playerName = string.Empty;
        };
    }

    public static string playerName = string.Empty;
    public static Room room { get; private set; }
    public static bool isMasterClient { get { return room != null && room.selfIsMaster; } }
    public static bool isNonMasterClientInRoom { get { return room != null && !room.selfIsMaster; } }

    private static void Callback(int frames, string name, params object[] args)
    {
        Engine.Later(frames, () =>
        {
            foreach (MonoBehaviour mb in Engine.Live<MonoBehaviour>().ToArray())
                if (mb.isActiveAndEnabled)
                    Engine.Call(mb, name, args);
        });
    }

    /// <summary>
    /// gameVersion is ignored here. In PUN it keeps clients of different versions apart.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected)
            return false;
        connected = true;
        Callback(1, "OnConnectedToPhoton");
        Callback(1, "OnJoinedLobby");
        return true;
    }

    public static void Disconnect()
    {
        if (room != null && --room.players == 0)
            rooms.Remove(room);
        room = null;
        connected = false;
        Callback(1, "OnDisconnectedFromPhoton");
    }

    public static void LoadLevel(string levelName)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);
    }

    public static RoomInfo[] GetRoomList()
    {
        return rooms.Where(r => r.listed && r != room).ToArray();
    }

    private static RoomInfo Named(string roomName)
    {
        return rooms.FirstOrDefault(r => r.roomName == roomName);
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!connected || room != null)
            return false;
        if (roomName != null && Named(roomName) != null)
        {
            Callback(1, "OnPhotonCreateRoomFailed", new object[] { 32766, "A game with the same name already exists" });
            return false;
        }
        room = new Room
        {
            roomName = roomName ?? "room" + ++roomsMade,
            players = 1,
            max = roomOptions.MaxPlayers,
            listed = roomOptions.IsVisible,
            selfIsMaster = true
        };
        rooms.Add(room);
        Callback(1, "OnJoinedRoom");
        return true;
    }

    private static bool Join(RoomInfo found)
    {
        room = new Room { roomName = found.roomName, players = found.players + 1, max = found.max, listed = found.listed };
        rooms[rooms.IndexOf(found)] = room;
        Callback(1, "OnJoinedRoom");
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        RoomInfo found = Named(roomName);
        if (!connected || room != null)
            return false;
        if (found == null || found.players >= found.max)
        {
            Callback(1, "OnPhotonJoinRoomFailed", new object[] { 32758, "Game does not exist or is full" });
            return false;
        }
        return Join(found);
    }

    public static bool JoinRandomRoom()
    {
        RoomInfo found = rooms.FirstOrDefault(r => r.listed && r.players < r.max);
        if (!connected || room != null || found == null)
        {
            Callback(1, "OnPhotonRandomJoinFailed", new object[] { 32760, "No match found" });
            return false;
        }
        return Join(found);
    }

    public static bool LeaveRoom()
    {
        if (room == null)
            return false;
        if (--room.players == 0)
            rooms.Remove(room);
        room = null;
        Callback(1, "OnLeftRoom");
        Callback(2, "OnJoinedLobby");
        return true;
    }

    // The other player and the rooms of others, which are not here: stand-in calls for tests and the console.

    /// <summary>Another player's room on the server, with one or two players in it; a hidden one is not listed.</summary>
    public static void OtherPlayerCreatesRoom(string roomName, int players, bool visible = true)
    {
        rooms.Add(new RoomInfo { roomName = roomName, players = players, max = 2, listed = visible });
    }

    /// <summary>The other player joins this client's room.</summary>
    public static void OtherPlayerJoins()
    {
        room.players++;
    }

    /// <summary>An RPC of the other player's arrives: it runs on each live PhotonView that has the method.</summary>
    public static void OtherPlayerRPC(string methodName, params object[] parameters)
    {
        foreach (PhotonView view in Engine.Live<PhotonView>().ToArray())
            view.Run(methodName, parameters);
    }
}
