/*
 * Drives the online mode through console commands, checking scenes, panels, texts, PlayerPrefs and
 * the network messages this client sends. Commands such as PhotonNetwork.OtherPlayerCreatesRoom,
 * OtherPlayerJoins and OtherPlayerRPC make the other player act, and PhotonNetwork.Sent lists what
 * this side sent. Online enters the online menu, and StartGame builds on it to open a quick match
 * from either side. Moves then plays a round by taking turns between this client's taps and the
 * other player's RPCs. Game and the Text, Field and Shown reads always take the newest live
 * component, so they follow each scene load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : Play
{
    /// <summary>
    /// Live returns the last live GameManager, so the reference follows each reload of the Game
    /// scene.
    /// </summary>
    private static GameManager Game { get { return Live<GameManager>(); } }

    private void Online(string name = "Sam")
    {
        // A null name leaves UserName unset, which the game treats as a first visit and asks for a
        // nickname.
        if (name != null)
            PlayerPrefs.SetString("UserName", name);
        // The language click comes first so the network texts the tests compare are English. The
        // 0.3 second wait lets the connection settle.
        Type("LanguagesManagerMainMenu.ClickOnButtonLanguage", "UIMainMenu.Online", "wait 0.3");
    }

    /// <summary>A quick match that this client's room wins (master, X) or that joins the other player's room.</summary>
    private void StartGame(bool master = true)
    {
        Online();
        // For the non-master case, a one-player room named "theirs" must exist before PlayRandom
        // so this client joins it. For the master case, this client opens the room and the other
        // player joins it.
        if (!master)
            PhotonNetwork.OtherPlayerCreatesRoom("theirs", 1);
        Type("NetworkManager.PlayRandom", "wait 0.5");
        if (master)
            Type("PhotonNetwork.OtherPlayerJoins", "wait 0.3");
        Assert.StartsWith("scene Game", Screen());
    }

    private static string Board()
    {
        return Board(Game, "text");
    }

    /// <summary>Moves in turn from the master's side: this client's taps and the other player's RPCs.</summary>
    private void Moves(bool mineFirst, params int[] cells)
    {
        for (int i = 0; i < cells.Length; i++)
            Type(i % 2 == (mineFirst ? 0 : 1) ? "GameManager.OnclickButton " + cells[i] : "PhotonNetwork.OtherPlayerRPC ClicksRPC " + cells[i]);
    }

    [Fact]
    public void ConnectingAsksANicknameOnTheFirstVisitAndRefusesAnEmptyOne()
    {
        // On a first visit the nickname panel shows instead of the connecting panel. Applying an
        // empty name keeps the panel open.
        Online(name: null);
        Assert.True(Shown<NetworkManager>("panelNiclName"));
        Assert.False(Shown<NetworkManager>("panelConnecting"));
        Type("NetworkManager.ApplyUserName");
        Assert.True(Shown<NetworkManager>("panelNiclName"));
        Type("NetworkManager.EnterUserName Sam", "NetworkManager.ApplyUserName");
        Assert.False(Shown<NetworkManager>("panelNiclName"));
        Assert.True(Shown<NetworkManager>("panelOnLine"));
        Assert.Equal("Sam", PhotonNetwork.playerName);

        // On a second visit the stored nickname is reused, and the panel is skipped.
        Type("NetworkManager.BackToMain", "UIMainMenu.Online", "wait 0.3");
        Assert.True(Shown<NetworkManager>("panelOnLine"));
        Assert.False(Shown<NetworkManager>("panelNiclName"));
        Assert.Equal("Sam", PhotonNetwork.playerName);
    }

    [Fact]
    public void ConnectingShowsDotsAndALostConnectionCanBeRefreshed()
    {
        Online();
        NetworkManager network = Live<NetworkManager>();
        // Each Connecting call adds a dot, up to four, and the fifth call wraps back to one.
        foreach (string dots in new[] { ".", ". .", ". . .", ". . . .", "." })
        {
            Engine.Call(network, "Connecting");
            Assert.Equal(dots, Text<NetworkManager>("connectingText"));
        }
        // A disconnect shows the failure panel. Refreshing hides it without leaving the connecting
        // panel up.
        Type("PhotonNetwork.Disconnect", "wait 0.2");
        Assert.True(Shown<NetworkManager>("panelConnectionFailled"));
        Type("NetworkManager.RefreshConnection", "wait 0.2");
        Assert.False(Shown<NetworkManager>("panelConnectionFailled"));
        Assert.False(Shown<NetworkManager>("panelConnecting"));
        Type("NetworkManager.BackToMain");
        Assert.StartsWith("scene Menu", Screen());
    }

    [Fact]
    public void QuickMatchNeedsTwoCoinsAndOpensTheGameWhenTheOtherPlayerComes()
    {
        PlayerPrefs.SetInt("Coins", 1);
        Online();
        Type("NetworkManager.PlayRandom");
        // With one coin, PlayRandom only shows the message and stays in MainNetwork.
        Assert.Equal("you dont have enough coins to play\n you must have at least 2 coins", Text<NetworkManager>("textMessage"));
        Assert.StartsWith("scene MainNetwork", Screen());

        PlayerPrefs.SetInt("Coins", 10);
        Type("NetworkManager.PlayRandom", "wait 0.5");
        Assert.StartsWith("scene WaitingRandomRoom", Screen());
        Assert.True(PhotonNetwork.isMasterClient);
        // Leaving the waiting room drops the room and returns to the online panel.
        Type("WaitingRoom.LeaveGame", "wait 0.3");
        Assert.StartsWith("scene MainNetwork", Screen());
        Assert.Null(PhotonNetwork.room);
        Assert.True(Shown<NetworkManager>("panelOnLine"));

        Type("NetworkManager.PlayRandom", "wait 0.5", "PhotonNetwork.OtherPlayerJoins", "wait 0.2");
        Assert.StartsWith("scene Game", Screen());
        // Two PlayRandom attempts starting from 10 coins end at 8. Only the match that opened cost
        // its two coins; the waiting room that was left cost nothing.
        Assert.Equal(8, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void QuickMatchJoinsTheOtherPlayersRoomAndWaitsForItsFirstMove()
    {
        StartGame(master: false);
        Assert.True(PhotonNetwork.isNonMasterClientInRoom);
        // The joining side waits, and the other player's first move appears as X.
        Assert.Equal("Wait", Text<GameManager>("roleText"));
        Type("PhotonNetwork.OtherPlayerRPC ClicksRPC 4");
        Assert.Equal("....X....", Board());
        Assert.Equal("Play", Text<GameManager>("roleText"));
        Assert.True(Field<Button[]>(Game, "buttons").All(b => b.interactable));
    }

    [Fact]
    public void CreateRefusesEmptyAndTakenNamesAndTooFewCoinsThenWaitsForTheOtherPlayer()
    {
        PhotonNetwork.OtherPlayerCreatesRoom("abc", 1);
        PhotonNetwork.OtherPlayerCreatesRoom("hidden", 1, visible: false);
        Online();
        // The test expects the invisible room's name to open neither the waiting panel nor the
        // message panel, and to leave the waiting text empty.
        Type("RoomController.FixInputCreateRoom hidden", "RoomController.ApplyCreateRoom", "wait 1");
        Assert.False(Shown<RoomController>("panelWaitingForCreateRoom"));
        Assert.Equal(string.Empty, Text<RoomController>("waitingPlayerText"));
        Type("RoomController.ApplyCreateRoom");
        Assert.False(Shown<RoomController>("panelMessageJoinAndCreate"));
        Type("RoomController.FixInputCreateRoom abc", "RoomController.ApplyCreateRoom");
        // A visible room's name is refused with this exact message.
        Assert.Equal("The gmae name already exists", Text<RoomController>("messageJoinAndCreateText"));
        PlayerPrefs.SetInt("Coins", 1);
        // With one coin the name is refused, and no room is created.
        Type("RoomController.FixInputCreateRoom mine", "RoomController.ApplyCreateRoom");
        Assert.StartsWith("you dont have enough coins", Text<RoomController>("messageJoinAndCreateText"));
        Assert.Null(PhotonNetwork.room);

        PlayerPrefs.SetInt("Coins", 2);
        Type("RoomController.ApplyCreateRoom", "wait 0.3");
        Assert.StartsWith("scene WaitingCreateRoom", Screen());
        Assert.Equal("mine", PhotonNetwork.room.name);
        Type("PhotonNetwork.OtherPlayerJoins", "wait 0.2");
        Assert.StartsWith("scene Game", Screen());
        // The player who created the room moves first once the other joins.
        Assert.Equal("Play", Text<GameManager>("roleText"));
    }

    [Fact]
    public void JoinAnswersMissingFullAndCoinsElseJoins()
    {
        // "full" already holds two players and "open" one, so joining gives a full answer for the
        // first and a join for the second.
        PhotonNetwork.OtherPlayerCreatesRoom("full", 2);
        PhotonNetwork.OtherPlayerCreatesRoom("open", 1);
        Online();
        Type("RoomController.FixInputJoinRoom nowhere", "RoomController.ApplyJoinRoom");
        Assert.Equal("The game not exists", Text<RoomController>("messageJoinAndCreateText"));
        Type("RoomController.FixInputJoinRoom full", "RoomController.ApplyJoinRoom");
        Assert.Equal("Game Full", Text<RoomController>("messageJoinAndCreateText"));
        PlayerPrefs.SetInt("Coins", 0);
        Type("RoomController.FixInputJoinRoom open", "RoomController.ApplyJoinRoom");
        Assert.StartsWith("you dont have enough coins", Text<RoomController>("messageJoinAndCreateText"));

        PlayerPrefs.SetInt("Coins", 2);
        Type("RoomController.ApplyJoinRoom", "wait 0.3");
        Assert.StartsWith("scene Game", Screen());
        Assert.True(PhotonNetwork.isNonMasterClientInRoom);
        // Joining with exactly two coins spends both.
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void SettingsSwitchChatLanguageAndSound()
    {
        Online();
        Type("SettingsNetwork.EnableDisableTextChat");
        // The first click only asks to confirm. ChatOnOff confirms and stores Chat as 0, after
        // which the question offers to enable chat.
        Assert.Equal("Are you sure you want to disable chatting ?", Text<SettingsNetwork>("disableChatText"));
        Type("SettingsNetwork.ChatOnOff", "SettingsNetwork.EnableDisableTextChat");
        Assert.Equal(0, PlayerPrefs.GetInt("Chat"));
        Assert.Equal("chatOff", Field<Image>(Live<SettingsNetwork>(), "chatOffImage").sprite.name);
        Assert.Equal("Are you sure you want to enable chatting?", Text<SettingsNetwork>("disableChatText"));

        Assert.Equal("Quick Match", Text<LanguageNetwork>("quickMatchButtonText"));
        Type("LanguageNetwork.ClickOnButtonLanguage");
        // The network language button switches these texts to Arabic and stores Language as 1.
        Assert.Equal(ArabicSupport.ArabicFixer.Fix("لعبة سريعة"), Text<LanguageNetwork>("quickMatchButtonText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));

        Type("AudioManagerMainNetworking.MusicMute", "AudioManagerMainNetworking.SoundEffectMute");
        Assert.True(Field<AudioSource>(Live<AudioManagerMainNetworking>(), "sourceMusic").mute);
        Assert.True(AudioManagerMainNetworking.instance.SourceSoundEffectPro.mute);
        Assert.True(Field<Image>(Live<AudioManagerMainNetworking>(), "imageMusicMute").gameObject.activeSelf);
        // The mutes and the language carry over to the waiting room scene's own audio manager and
        // texts.
        Type("NetworkManager.PlayRandom", "wait 0.5");
        Assert.Equal(ArabicSupport.ArabicFixer.Fix("غادر اللعبة"), Text<LanguageWaitingRoom>("leaveGameText"));
        Assert.True(Field<AudioSource>(Live<AudioManagerWaitingNetworking>(), "sourceMusic").mute);
        Assert.True(AudioManagerWaitingNetworking.instance.SourceSoundEffectPro.mute);
    }

    [Fact]
    public void MovesGoToBothSidesAndRoundsCountDownToTheNext()
    {
        StartGame();
        Assert.Equal("Play", Text<GameManager>("roleText"));
        // The master moves first. A tap marks the board, sends ClicksRPC with the cell, then locks
        // the board and shows Wait.
        Type("GameManager.OnclickButton 4");
        Assert.Equal("....X....", Board());
        Assert.Equal("ClicksRPC 4", PhotonNetwork.Sent.Last());
        Assert.Equal("Wait", Text<GameManager>("roleText"));
        Assert.True(Field<Button[]>(Game, "buttons").All(b => !b.interactable));

        // Continuing from X at 4, this side ends with X at 3, 4 and 5 and wins the round.
        Moves(false, 0, 3, 1, 5);
        Assert.Equal("you win this round", Text<GameManager>("roundOverText"));
        Assert.Equal("my score : 1", Text<GameManager>("masterScoreText"));
        // Two seconds after the round ends the countdown shows 3. By six seconds the next round
        // has started with an empty board.
        Type("wait 2");
        Assert.Equal("next round will start after : 3", Text<GameManager>("timerText"));
        Type("wait 4");
        Assert.Equal("round : 2", Text<GameManager>("roundCounterText"));
        Assert.Equal(".........", Board());
        Assert.Equal("Play", Text<GameManager>("roleText"));

        // This client plays 0, 1, 8 and the other player 3, 4, 5, so the other side wins. The
        // winner of a round starts the next, so here the master waits.
        Moves(true, 0, 3, 1, 4, 8, 5);
        Assert.Equal("you lose this round", Text<GameManager>("roundOverText"));
        Type("wait 6.1");
        Assert.Equal("Wait", Text<GameManager>("roleText"));
        // The other player takes 0, 2, 3, 7, 8 and this side 1, 4, 5, 6. The board fills with no
        // line, and as the third round this ends the game in a draw.
        Moves(false, 0, 1, 2, 4, 3, 5, 7, 6, 8);
        Assert.Equal("draw", Text<GameManager>("roundOverText"));
        Assert.Equal("game over, draw", Text<GameManager>("gameOverText"));
        Assert.Equal("Do you play again??", Text<GameManager>("playAgainText"));
    }

    [Fact]
    public void PlayAgainNeedsBothYesElseBackToMainNetwork()
    {
        StartGame();
        // Each of these rounds gives this side the top row (0, 1, 2) after the other player's 3
        // and 4, so the master wins all three.
        Moves(true, 0, 3, 1, 4, 2);
        Type("wait 6.1");
        Moves(true, 0, 3, 1, 4, 2);
        Type("wait 6.1");
        Moves(true, 0, 3, 1, 4, 2);
        Assert.Equal("you win", Text<GameManager>("gameOverText"));
        // When both sides answer yes, the countdown reaches 0 after ten seconds. A second later a
        // new game starts from round 1 with the score reset.
        Type("GameManager.OnClickPlayAgainButton yes", "PhotonNetwork.OtherPlayerRPC SetValuePlayAgainForPlayer true", "wait 10");
        Assert.Equal("Player wait ( 0 ) ", Text<GameManager>("timerPlayAgainText"));
        Type("wait 1");
        Assert.Equal(".........", Board());
        Assert.Equal("round : 1", Text<GameManager>("roundCounterText"));
        Assert.Equal("my score : 0", Text<GameManager>("masterScoreText"));
        Assert.Equal("Play", Text<GameManager>("roleText"));

        Moves(true, 0, 3, 1, 4, 2);
        Type("wait 6.1");
        Moves(true, 0, 3, 1, 4, 2);
        Type("wait 6.1");
        Moves(true, 0, 3, 1, 4, 2);
        // When only this side answers yes, after the wait the client leaves the room and returns
        // to the online panel.
        Type("GameManager.OnClickPlayAgainButton yes", "wait 11.2");
        Assert.StartsWith("scene MainNetwork", Screen());
        Assert.Null(PhotonNetwork.room);
        Assert.True(Shown<NetworkManager>("panelOnLine"));
    }

    [Fact]
    public void LeavingTellsTheOtherSideWhichThenWins()
    {
        StartGame();
        // Resuming the app keeps the game running and sends nothing.
        Engine.Call(Game, "OnApplicationPause", false);
        Type("wait 0.3");
        Assert.StartsWith("scene Game", Screen());
        Assert.Empty(PhotonNetwork.Sent);
        // Leaving sends ImLeavingRPC and returns to MainNetwork, without this side's leaving
        // panel.
        Type("GameManager.LeaveGame", "wait 0.3");
        Assert.Equal("ImLeavingRPC", PhotonNetwork.Sent.Last());
        Assert.StartsWith("scene MainNetwork", Screen());
        Assert.False(Shown<NetworkManager>("panelImLeaving"));

        // When the other player sends ImLeavingRPC, this side is also sent back, but with the win
        // message, and Leave is stored as "no".
        Type("NetworkManager.PlayRandom", "wait 0.5", "PhotonNetwork.OtherPlayerJoins", "wait 0.2",
            "PhotonNetwork.OtherPlayerRPC ImLeavingRPC", "wait 0.3");
        Assert.StartsWith("scene MainNetwork", Screen());
        Assert.True(Shown<NetworkManager>("panelImLeaving"));
        Assert.Equal("you win\nthe other player left the game", Text<NetworkManager>("imLeavingText"));
        Assert.Equal("no", PlayerPrefs.GetString("Leave"));
    }

    [Fact]
    public void ChatSendsToTheOtherPlayerAndShowsTheirs()
    {
        StartGame();
        ChatGameManager chat = Live<ChatGameManager>();
        // Sending with an empty input sends no chat message.
        Type("ChatGameManager.OnButtonSendClick");
        Assert.DoesNotContain(PhotonNetwork.Sent, s => s.StartsWith("ChatMessage"));
        Type("ChatGameManager.FixInputChat hello there", "ChatGameManager.OnButtonSendClick");
        Assert.Equal("\nYou : hello there", chat.textChat.text);
        // The message is shown locally as "You : text" and sent as the text followed by the
        // sender's name. Incoming messages are appended in the same "name : text" form.
        Assert.Equal("ChatMessage hello there Sam", PhotonNetwork.Sent.Last());
        Type("PhotonNetwork.OtherPlayerRPC ChatMessage hi Ali");
        Assert.Equal("\nYou : hello there\nAli : hi", chat.textChat.text);
        Assert.Equal("typing...", Text<ChatGameManager>("playerSendText"));
        Assert.True(Field<Button>(chat, "chatButton").gameObject.activeSelf);

        PlayerPrefs.SetInt("Chat", 0);
        // With Chat stored as 0, the next match hides the chat button.
        Type("GameManager.LeaveGame", "wait 0.3", "NetworkManager.PlayRandom", "wait 0.5", "PhotonNetwork.OtherPlayerJoins", "wait 0.2");
        Assert.False(Field<Button>(Live<ChatGameManager>(), "chatButton").gameObject.activeSelf);
    }
}
