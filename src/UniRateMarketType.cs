/// <summary>
/// Names two market types: Google Play and the Amazon Appstore.
/// </summary>
public enum UniRateMarketType {
    GooglePlay,
    AmazonAppstore
}
