/*
 * Egg variant whose game start simply uses BaseEgg's behaviour.
 */
using UnityEngine;

public class GoldenEgg : BaseEgg {
    public override void OnGameStart() {
        base.OnGameStart();
    }
}
