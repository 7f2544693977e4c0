/*
 * Turns on OGMat logging, initializes it with the advertiser id and conversion key below, and
 * sends one event built from the sku.
 */
using UnityEngine;

public class OGMatSampleScript : MonoBehaviour {

  protected static class OGConstant {
    public static string Sku = "samplesku";
    public static string MatAdvertiserId = "YOUR_MAT_ADVERTISER_ID";
    public static string MatConversionKey = "YOUR_MAT_CONVERSION_KEY";
  }

  // Use this for initialization
  public void OGRoot_Awake () {
    Singleton<OGMat>.Instance.EnableLogging(true);
    Singleton<OGMat>.Instance.Init(OGConstant.MatAdvertiserId, OGConstant.MatConversionKey);
  }

  /// <summary>
  /// Reruns OGRoot_Awake, so calling both initializes OGMat twice.
  /// </summary>
  public void Init() {
    OGRoot_Awake ();
  }

  public void MeasureEvent() {
    Singleton<OGMat>.Instance.MeasureEvent(OGConstant.Sku + " Integrated Success");
  }

	
}
