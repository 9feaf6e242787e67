namespace belvitor.scanner.twainlib
{
	/// <summary>
	/// Representa a função de acesso do evento.
	/// </summary>
	internal delegate void FinishScanningEventHandler(object sender, FinishScanningEventArgs e);
}
