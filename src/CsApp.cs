/// <summary>
/// An app of the cross-sell network, reported by OGCrossSell when the player installed it.
/// </summary>
public class CsApp {
}
