/// <summary>
/// How a car is unlocked: FREE from the start, LOCK_SCORE by reaching a score, LOCK_CURRENCY by
/// paying coins.
/// </summary>
public enum RewardType {
	FREE,
	LOCK_SCORE,
	LOCK_CURRENCY
}
