/*
 * Backs a palette collection editor for charts in a report designer. It builds preview models for
 * palettes, finds where a palette falls in the sorted repository, and makes undoable edits to
 * palette entries and names. Each public edit calls ITransaction.Execute with a state object and a
 * pair of functions. Each function makes its change and returns the state for the opposite change,
 * so insert and remove undo each other and the change and rename functions undo themselves. A
 * rename passes one palette through three transaction steps by way of a thread-static field. A
 * separate converter rewrites the last segment of a property path.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Globalization;
	using System.Linq;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Utils;
	using DevExpress.Xpf.Diagram.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Native;
	using DevExpress.XtraReports.UI;
	public static class PaletteCollectionUITypeEditorHelper {
		/// <summary>
		/// Caps how many colors each PaletteViewModel exposes for preview.
		/// </summary>
		public const int MaxVisibleColors = 12;
		/// <summary>
		/// Holds the palette being renamed from the Set step to the Reset step of
		/// ChangePaletteName. Each thread has its own copy.
		/// </summary>
		[ThreadStatic]
		static Palette ChangePaletteNamePalette;
		public class PaletteViewModel : ImmutableObject {
			readonly string name;
			readonly IEnumerable<Color> colors;
			public PaletteViewModel(string name, Palette palette) {
				this.name = name;
				// The LINQ query is deferred, so Colors re-reads the palette on every enumeration
				// and yields at most MaxVisibleColors entries.
				this.colors = palette.Cast<PaletteEntry>().Select(x => x.Color).Take(MaxVisibleColors);
			}
			public string Name { get { return name; } }
			public IEnumerable<Color> Colors { get { return colors; } }
		}
		public static IEnumerable<PaletteViewModel> GetPaletteViewModels(PaletteRepository repository) {
			// Lazily yields one view model per palette name, in the repository's own order.
			return repository.PaletteNames.Select(x => new PaletteViewModel(x, repository[x]));
		}
		/// <summary>
		/// Returns the position the palette would take in the sorted repository. A clone is used so
		/// the real repository is not changed. For example, with keys "A" and "C", a palette named
		/// "B" gets index 1. SortedList.Add throws if the name is already a key.
		/// </summary>
		public static int GetInsertIndex(this PaletteRepository paletteRepository, Palette palette) {
			var list = (SortedList)paletteRepository.Clone();
			list.Add(palette.Name, palette);
			return list.IndexOfValue(palette);
		}
		/// <summary>
		/// Stores the entry as a factory, so the value is produced only when the step runs.
		/// NeedRemoveDefaultColor means the palette currently holds only a placeholder default
		/// color, which must be dropped before inserting.
		/// </summary>
		class InsertPaletteEntryState {
			public readonly DiagramItemFinder ChartFinder;
			public readonly Func<XRChart, PaletteRepository> PaletteRepositoryAccessor;
			public readonly string PaletteName;
			public readonly int PaletteEntryIndex;
			public readonly Func<PaletteEntry> PaletteEntry;
			public readonly bool NeedRemoveDefaultColor;
			public InsertPaletteEntryState(DiagramItemFinder chartFinder, Func<XRChart, PaletteRepository> paletteRepositoryAccessor, string paletteName, int paletteEntryIndex, Func<PaletteEntry> paletteEntry, bool needRemoveDefaultColor) {
				ChartFinder = chartFinder;
				PaletteRepositoryAccessor = paletteRepositoryAccessor;
				PaletteName = paletteName;
				PaletteEntryIndex = paletteEntryIndex;
				PaletteEntry = paletteEntry;
				NeedRemoveDefaultColor = needRemoveDefaultColor;
			}
		}
		class RemovePaletteEntryState {
			public readonly DiagramItemFinder ChartFinder;
			public readonly Func<XRChart, PaletteRepository> PaletteRepositoryAccessor;
			public readonly string PaletteName;
			public readonly int PaletteEntryIndex;
			public RemovePaletteEntryState(DiagramItemFinder chartFinder, Func<XRChart, PaletteRepository> paletteRepositoryAccessor, string paletteName, int paletteEntryIndex) {
				ChartFinder = chartFinder;
				PaletteRepositoryAccessor = paletteRepositoryAccessor;
				PaletteName = paletteName;
				PaletteEntryIndex = paletteEntryIndex;
			}
		}
		class ChangePaletteEntryState {
			public readonly DiagramItemFinder ChartFinder;
			public readonly Func<XRChart, PaletteRepository> PaletteRepositoryAccessor;
			public readonly string PaletteName;
			public readonly int PaletteEntryIndex;
			public readonly Func<PaletteEntry> PaletteEntry;
			public ChangePaletteEntryState(DiagramItemFinder chartFinder, Func<XRChart, PaletteRepository> paletteRepositoryAccessor, string paletteName, int paletteEntryIndex, Func<PaletteEntry> paletteEntry) {
				ChartFinder = chartFinder;
				PaletteRepositoryAccessor = paletteRepositoryAccessor;
				PaletteName = paletteName;
				PaletteEntryIndex = paletteEntryIndex;
				PaletteEntry = paletteEntry;
			}
		}
		class SetChangePaletteNamePaletteState {
			public readonly DiagramItemFinder ChartFinder;
			public readonly Func<XRChart, PaletteRepository> PaletteRepositoryAccessor;
			public readonly string PaletteName;
			public SetChangePaletteNamePaletteState(DiagramItemFinder chartFinder, Func<XRChart, PaletteRepository> paletteRepositoryAccessor, string paletteName) {
				ChartFinder = chartFinder;
				PaletteRepositoryAccessor = paletteRepositoryAccessor;
				PaletteName = paletteName;
			}
		}
		class ResetChangePaletteNamePaletteState {
			public readonly DiagramItemFinder ChartFinder;
			public readonly Func<XRChart, PaletteRepository> PaletteRepositoryAccessor;
			public ResetChangePaletteNamePaletteState(DiagramItemFinder chartFinder, Func<XRChart, PaletteRepository> paletteRepositoryAccessor) {
				ChartFinder = chartFinder;
				PaletteRepositoryAccessor = paletteRepositoryAccessor;
			}
		}
		class ChangePaletteNameState {
			public readonly string PaletteName;
			public ChangePaletteNameState(string paletteName) {
				PaletteName = paletteName;
			}
		}
		/// <summary>
		/// If the chart's main PaletteRepository is not the one being edited, later steps use
		/// IndicatorsPaletteRepository. Each step calls the returned function on the re-found chart
		/// to reach the repository again.
		/// </summary>
		static Func<XRChart, PaletteRepository> GetPaletteRepositoryAccessor(XRChart chart, PaletteRepository actualPaletteRepository) {
			if(!ReferenceEquals(chart.PaletteRepository, actualPaletteRepository))
				return x => x.IndicatorsPaletteRepository;
			return x => x.PaletteRepository;
		}
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "DevExpress.XtraCharts.PaletteEntry.CloneCore")]
		public static void InsertPaletteEntry(ITransaction transaction, XRChartDiagramItem chartDiagramItem, PaletteRepository paletteRepository, string paletteName, int index, PaletteEntry paletteEnity) {
			var accessor = GetPaletteRepositoryAccessor(chartDiagramItem.XRObject, paletteRepository);
			// A direct insert never follows a placeholder, hence false. It is undone by removing
			// at the same index.
			transaction.Execute(
				new InsertPaletteEntryState(chartDiagramItem.GetFinder(), accessor, paletteName, index, () => paletteEnity, false),
				InsertPaletteEntry, RemovePaletteEntry);
		}
		[SuppressMessage("DevExpress.Utils.Design.SerializationDesignRules", "DX1002:MarkNonSerializableMembers")]
		public static void RemovePaletteEntry(ITransaction transaction, XRChartDiagramItem chartDiagramItem, PaletteRepository paletteRepository, string paletteName, int index) {
			var accessor = GetPaletteRepositoryAccessor(chartDiagramItem.XRObject, paletteRepository);
			transaction.Execute(
				new RemovePaletteEntryState(chartDiagramItem.GetFinder(), accessor, paletteName, index),
				RemovePaletteEntry, InsertPaletteEntry);
		}
		/// <summary>
		/// Looks up the chart and palette again by finder and name, then drops the placeholder at
		/// index 0 if flagged and inserts at PaletteEntryIndex. It returns the state that removes
		/// that same index.
		/// </summary>
		static RemovePaletteEntryState InsertPaletteEntry(InsertPaletteEntryState state) {
			var chart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			var palette = state.PaletteRepositoryAccessor(chart.XRObject)[state.PaletteName];
			if(state.NeedRemoveDefaultColor)
				palette.RemoveAt(0);
			((IList)palette).Insert(state.PaletteEntryIndex, state.PaletteEntry());
			return new RemovePaletteEntryState(chart.GetFinder(), state.PaletteRepositoryAccessor, palette.Name, state.PaletteEntryIndex);
		}
		static InsertPaletteEntryState RemovePaletteEntry(RemovePaletteEntryState state) {
			var chart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			var palette = state.PaletteRepositoryAccessor(chart.XRObject)[state.PaletteName];
			// StoreValue captures the entry before removal, and the returned insert state
			// reinserts it.
			var paletteEntry = palette[state.PaletteEntryIndex].StoreValue();
			palette.RemoveAt(state.PaletteEntryIndex);
			// When the removal empties the palette, a default color is added and the flag is set.
			// Example: removing index 0 from a one-entry palette leaves a count of 0, so the
			// default is added. On undo, RemoveAt(0) drops the default and the stored entry goes
			// back at index 0.
			bool needRemoveDefaultColor = palette.Count == 0;
			if(needRemoveDefaultColor)
				((DevExpress.XtraCharts.Native.IPalette)palette).AddDefaultColorIfEmpty();
			return new InsertPaletteEntryState(chart.GetFinder(), state.PaletteRepositoryAccessor, palette.Name, state.PaletteEntryIndex, paletteEntry, needRemoveDefaultColor);
		}
		public static void ClearPaletteEntries(ITransaction transaction, XRChartDiagramItem chartDiagramItem, PaletteRepository paletteRepository, string paletteName) {
			var accessor = GetPaletteRepositoryAccessor(chartDiagramItem.XRObject, paletteRepository);
			// Each removal of index 0 is its own transaction step, so undo restores the entries
			// one at a time. The palette is read from paletteRepository by name on each pass to
			// test IsEmpty.
			while(!paletteRepository[paletteName].IsEmpty)
				transaction.Execute(
					new RemovePaletteEntryState(chartDiagramItem.GetFinder(), accessor, paletteName, 0),
					RemovePaletteEntry, InsertPaletteEntry);
		}
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "DevExpress.XtraCharts.PaletteEntry.CloneCore")]
		public static void ChangePaletteEntry(ITransaction transaction, XRChartDiagramItem chartDiagramItem, PaletteRepository paletteRepository, string paletteName, int index, PaletteEntry paletteEntry) {
			var accessor = GetPaletteRepositoryAccessor(chartDiagramItem.XRObject, paletteRepository);
			// The same function does and undoes the step, because each run swaps in the given
			// entry and returns the entry it replaced.
			transaction.Execute(
				new ChangePaletteEntryState(chartDiagramItem.GetFinder(), accessor, paletteName, index, () => paletteEntry),
				ChangePaletteEntry, ChangePaletteEntry);
		}
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		static ChangePaletteEntryState ChangePaletteEntry(ChangePaletteEntryState state) {
			var chart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			var palette = state.PaletteRepositoryAccessor(chart.XRObject)[state.PaletteName];
			// Captures the current entry first. Replacing is done as a remove followed by an
			// insert at the same index.
			var paletteEntry = palette[state.PaletteEntryIndex].StoreValue();
			palette.RemoveAt(state.PaletteEntryIndex);
			((IList)palette).Insert(state.PaletteEntryIndex, state.PaletteEntry());
			return new ChangePaletteEntryState(chart.GetFinder(), state.PaletteRepositoryAccessor, palette.Name, state.PaletteEntryIndex, paletteEntry);
		}
		/// <summary>
		/// Renames in a fixed order. First, capture the palette into ChangePaletteNamePalette.
		/// Next, remove it from the controller list. Then rename it and reinsert it in the
		/// controller at its new sorted position. Finally, clear the field. The rename step and
		/// GetInsertIndex both read the field, so capture must run first and reset must run last.
		/// On undo, the steps run in reverse.
		/// </summary>
		public static void ChangePaletteName(ICollectionEditorController controller, XRChartDiagramItem chartDiagramItem, PaletteRepository paletteRepository, string paletteName, string newPaletteName) {
			var transaction = controller.GetEditorTransaction();
			var accessor = GetPaletteRepositoryAccessor(chartDiagramItem.XRObject, paletteRepository);
			var nativePaletteRepository = (DevExpress.XtraCharts.Native.IPaletteRepository)paletteRepository;
			transaction.Execute(
				new SetChangePaletteNamePaletteState(chartDiagramItem.GetFinder(), accessor, paletteName),
				SetChangePaletteNamePalette, ResetChangePaletteNamePalette);
			// The controller list is offset from repository keys by PredefinedCount. For example,
			// with 5 predefined palettes, key index 2 becomes controller index 7.
			var removeIndex = paletteRepository.IndexOfKey(paletteName) + nativePaletteRepository.PredefinedCount;
			controller.RemoveAt(removeIndex);
			transaction.Execute(
				new ChangePaletteNameState(newPaletteName),
				ChangePaletteName, ChangePaletteName);
			// The position is computed after the rename, so it reflects the palette's new name.
			var insertIndex = GetInsertIndex(paletteRepository, ChangePaletteNamePalette) + nativePaletteRepository.PredefinedCount;
			controller.Insert(insertIndex, ChangePaletteNamePalette);
			transaction.Execute(
				new ResetChangePaletteNamePaletteState(chartDiagramItem.GetFinder(), accessor),
				ResetChangePaletteNamePalette, SetChangePaletteNamePalette);
		}
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		static ResetChangePaletteNamePaletteState SetChangePaletteNamePalette(SetChangePaletteNamePaletteState state) {
			var chart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			ChangePaletteNamePalette = state.PaletteRepositoryAccessor(chart.XRObject)[state.PaletteName];
			return new ResetChangePaletteNamePaletteState(chart.GetFinder(), state.PaletteRepositoryAccessor);
		}
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		static SetChangePaletteNamePaletteState ResetChangePaletteNamePalette(ResetChangePaletteNamePaletteState state) {
			var chart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			// Records the palette's current name, which after the rename is the new name, so
			// undoing this step can look the palette up again.
			var paletteName = ChangePaletteNamePalette.Name;
			ChangePaletteNamePalette = null;
			return new SetChangePaletteNamePaletteState(chart.GetFinder(), state.PaletteRepositoryAccessor, paletteName);
		}
		static ChangePaletteNameState ChangePaletteName(ChangePaletteNameState state) {
			// Returns the previous name, so running the returned state renames the palette back.
			var paletteName = ChangePaletteNamePalette.Name;
			((DevExpress.XtraCharts.Native.IPalette)ChangePaletteNamePalette).SetName(state.PaletteName);
			return new ChangePaletteNameState(paletteName);
		}
	}
	/// <summary>
	/// Rewrites a dotted property path by replacing its last segment with EditablePropertyName.
	/// </summary>
	public class PropertyPathToEditablePropertyPathConverter : IValueConverter {
		public string EditablePropertyName { get; set; }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// Values that are not strings, including null, convert to null.
			string propertyPath = value as string;
			if(propertyPath == null)
				return null;
			// Example: "View.Color" with EditablePropertyName "Palette" gives "View.Palette". A
			// path with no dot, or an empty string, gives just "Palette".
			string[] path = propertyPath.Split('.');
			var resultPath = path.Take(path.Length - 1).ToList();
			resultPath.Add(EditablePropertyName);
			return string.Join(".", resultPath);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			// The converter is one-way; converting back always throws.
			throw new NotSupportedException();
		}
	}
	public class PropertyPathToEditablePropertyPathConverterExtension : MarkupExtension {
		public string EditablePropertyName { get; set; }
		/// <summary>
		/// Each use in markup creates a new converter carrying the EditablePropertyName that was
		/// set.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new PropertyPathToEditablePropertyPathConverter { EditablePropertyName = EditablePropertyName };
		}
	}
}
