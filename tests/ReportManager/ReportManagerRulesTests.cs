/*
 * Drives the report name dialog's view model through the object ViewModelSource creates. It checks
 * which properties raise change notifications, when OK is enabled, and that both commands record
 * the choice and close the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.Extensions.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ReportManager {
    public class ReportManagerRulesTests {
        /// <summary>
        /// Reads a command property by name from the view model's runtime type through reflection
        /// and casts it to ICommand.
        /// </summary>
        static ICommand Command(object viewModel, string name) { return (ICommand)viewModel.GetType().GetProperty(name).GetValue(viewModel); }
        [Fact]
        public void NameDialogEnablesOkForRealNamesAndRecordsTheChoice() {
            int closed = 0;
            Action close = () => closed++;
            var dialog = ViewModelSource.Create(() => new ReportNameDialogViewModel(close));
            var changed = new List<string>();
            ((INotifyPropertyChanged)dialog).PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            dialog.Name = "Invoice";
            Assert.True(dialog.IsOKEnabled);
            Assert.Equal(new[] { "Name", "AreYouSureMessage", "IsOKEnabled" }, changed);
            Assert.Contains("\"Invoice\"", dialog.AreYouSureMessage);
            // A name made only of spaces counts as no name.
            dialog.Name = "  ";
            Assert.False(dialog.IsOKEnabled);
            Command(dialog, "OKCommand").Execute(null);
            Assert.True(dialog.IsOK);
            Command(dialog, "CancelCommand").Execute(null);
            Assert.False(dialog.IsOK);
            // OK and Cancel each call the close action once, so the counter reaches 2.
            Assert.Equal(2, closed);
        }
    }
}
