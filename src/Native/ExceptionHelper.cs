/*
 * The message shown for a failed designer operation: that of the innermost exception, which
 * tells the cause rather than the wrapper that carried it up.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class ExceptionHelper {
		public static string GetInnerErrorMessage(Exception exception) {
			while(exception.InnerException != null)
				exception = exception.InnerException;
			return exception.Message;
		}
	}
}
