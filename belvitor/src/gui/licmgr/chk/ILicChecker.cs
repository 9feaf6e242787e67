namespace belvitor.gui.licmgr.chk
{
	/// <summary>
	/// StopChecker is the only member for halting a schedule started by either
	/// CheckExpirationRegulary overload.
	/// </summary>
	internal interface ILicChecker
	{
		bool Check();
		// O schedule passado em minutos.
		void CheckExpirationRegulary(int checkingTime);
		// Este método pode ser usado caso queiramos checar a expiração independente do schedule definido no arquivo .conf.
		void CheckExpirationRegulary();
		// Em caso de CheckExpirationRegulary, pode ser util parar o schedule da checagem.
		void StopChecker();
        // Retorna falso se não tiver tempo limite de checagem da licença (checando schedule)
        bool IsTimeLimited();
	}
}
