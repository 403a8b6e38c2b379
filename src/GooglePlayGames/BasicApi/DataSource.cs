/*
 * Lets a fetch read from cache or network, or network only.
 */
namespace GooglePlayGames.BasicApi {

  public enum DataSource {
    ReadCacheOrNetwork,
    ReadNetworkOnly
  }
}
