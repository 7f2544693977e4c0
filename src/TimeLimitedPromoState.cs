/// <summary>
/// INVALID (no promo), AVAILABLE (created, not started), ACTIVE (running).
/// </summary>
public enum TimeLimitedPromoState {
	INVALID,
	AVAILABLE,
	ACTIVE
}
