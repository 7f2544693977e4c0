/*
 * Counts taps on a hidden control, going 1, 2, then back to 0 on the third tap.
 */
using UnityEngine;

public class SampleSettingsScene : MonoBehaviour {

  private int backdoorClickCount;

  public void clickBackdoor() {
    if (backdoorClickCount < 2) {
      backdoorClickCount++;
    } else {
      backdoorClickCount = 0;
    }
  }
}
