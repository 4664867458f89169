namespace RentaRo.ErrorCodes
{
	// The text shown for a result code of the migration functions (0 = success).
	public class ErrorMessage
	{
		public string GetMessage(short nCode)
		{
			return nCode == 0 ? "success" : string.Format("migration error {0}", nCode);
		}
	}
}
