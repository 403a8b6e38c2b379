namespace GooglePlayGames.BasicApi {
}
