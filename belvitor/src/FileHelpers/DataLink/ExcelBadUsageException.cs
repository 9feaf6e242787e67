namespace FileHelpers.DataLink 
{

    #region ExcelBadUsageException

    /// <summary>
    /// Thrown by the <see cref="DataStorage"/> class to indicate that some error has resulted from misusage of the component.
    /// </summary>
    internal class ExcelBadUsageException : FileHelpers.BadUsageException {
        /// <summary>
        /// Creates a new <see cref='ExcelBadUsageException'/>
        /// </summary>
        /// <param name="message">The message of the exception.</param>
        internal ExcelBadUsageException(string message) : base(message)
        {    }
    }

    #endregion

}
