/*
 * Maps DPU-specific error names onto shared ErrorCode values. Several names share one value, so
 * the code alone cannot tell profile fetch and delete failures apart.
 */
namespace RentaRo.ErrorCodes
{
	public static class DpuErrorCodes
	{
		public const ErrorCode ERR_DECRYPTION = ErrorCode.CryptoFailure;
		public const ErrorCode ERR_GETTING_PROFILE = ErrorCode.DataBaseFailure;
		public const ErrorCode ERR_DELETING_PROFILE = ErrorCode.DataBaseFailure;
		public const ErrorCode ERR_UNKNOWN_PROFILE = ErrorCode.NoSuchRow1;
		public const ErrorCode ERR_NULL_REFERENCE = ErrorCode.INVALID_PARAMETER;
		public const ErrorCode ERR_GETTING_RIGHTS = ErrorCode.UnexpectedError;
	}
}
