/*
 * The message shown for a failed designer operation: that of the innermost exception, which
 * tells the cause rather than the wrapper that carried it up. Errors gathered in one
 * AggregateException (a layout's traced loading errors) are each shown, one a line.
 */
using System;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class ExceptionHelper {
		public static string GetInnerErrorMessage(Exception exception) {
			while(exception.InnerException != null && !(exception is AggregateException))
				exception = exception.InnerException;
			var aggregate = exception as AggregateException;
			return aggregate != null ? string.Join(Environment.NewLine, aggregate.InnerExceptions.Select(GetInnerErrorMessage)) : exception.Message;
		}
	}
}
