// Stand-in for the Millennial Media Unity plugin's IMmediaAdNativeHelper: the bridge to the Java
// plugin that src/MmediaAd.cs's nested MmediaAdNativeHelper implements (its calls are Android-only).
public interface IMmediaAdNativeHelper
{
	void CreateInstance(string className, string instanceMethod);
	void Call(string methodName, params object[] args);
	void Call(string methodName, string signature, object arg);
	ReturnType Call<ReturnType>(string methodName, params object[] args);
}
