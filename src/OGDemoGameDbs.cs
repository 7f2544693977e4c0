using System.Collections.Generic;

/// <summary>
/// Save of the demo game service, one record per demo game sku.
/// </summary>
public class OGDemoGameDbs {

	/// <summary>
	/// Whether the demo game button shows. Undecided until the first check stores Enable or
	/// Disable.
	/// </summary>
	public enum Status {
		Undecided,
		Enable,
		Disable
	}

	public int dbSchemaVersion;
	public bool isVirginDb = true;
	public Status status;
	public List<DemoGameDb> demoGameDbs = new List<DemoGameDb>();

	public int LatestDbSchemaVersion { get { return 1; } }
}
