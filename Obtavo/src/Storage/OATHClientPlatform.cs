namespace Obtavo.Storage
{
	/// <summary>
	/// The kind of device or program that holds an OATH token.
	/// </summary>
	public enum OATHClientPlatform
	{
		Hardware,
		HardwareOLD,
		Java,
		SymbianS60,
		SymbianUIQ,
		Windows_Mobile,
		WindowsDesktop,
		Android,
		IPhone,
		MTP
	}
}
