/*
 * Provides a WPF collection editor for chart palettes held in a PaletteRepository. Users can
 * rename, load from .xcp files, save, copy, add and remove palettes, and edit the colors of the
 * selected palette. Editor items list the predefined palettes ahead of the repository's own
 * palettes, so every repository index is shifted by PredefinedCount before it is used to pick an
 * item. Color edits go through PaletteCollectionUITypeEditorHelper using the controller's editor
 * transaction, and UpdatePaletteColors then rebuilds the PaletteColors view models and restores
 * the color selection by position. Predefined palettes can't have their colors changed or be
 * removed.
 */
#pragma warning disable 1591

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;


namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class PaletteCollectionUITypeEditor : ReportDesignerSingleSelectionCollectionEditor {
		#region Dependency Properties

		public static readonly DependencyProperty PaletteRepositoryProperty;
		public static readonly DependencyProperty SelectedColorProperty;
		public static readonly DependencyProperty OpenFileDialogServiceTemplateProperty;
		/// <summary>
		/// Assigned by the static constructor's RegisterServiceTemplateProperty call;
		/// DoWithOpenFileDialogService hands it this editor and the action to run, and the other
		/// two accessors work the same way.
		/// </summary>
		static readonly Action<PaletteCollectionUITypeEditor, Action<IOpenFileDialogService>> openFileDialogServiceAccessor;
		public static readonly DependencyProperty SaveFileDialogServiceTemplateProperty;
		static readonly Action<PaletteCollectionUITypeEditor, Action<ISaveFileDialogService>> saveFileDialogServiceAccessor;
		public static readonly DependencyProperty ColorDialogServiceTemplateProperty;
		static readonly Action<PaletteCollectionUITypeEditor, Action<ICustomDialogService>> colorDialogServiceAccessor;

		/// <summary>
		/// Registers the two plain properties with null defaults and the three dialog service
		/// templates, and each template registration also yields the accessor used by the matching
		/// DoWith method.
		/// </summary>
		static PaletteCollectionUITypeEditor() {
			DependencyPropertyRegistrator<PaletteCollectionUITypeEditor>.New()
				.Register(d => d.PaletteRepository, out PaletteRepositoryProperty, null)
				.Register(d => d.SelectedColor, out SelectedColorProperty, null)
				.RegisterServiceTemplateProperty(d => d.OpenFileDialogServiceTemplate, out OpenFileDialogServiceTemplateProperty, out openFileDialogServiceAccessor)
				.RegisterServiceTemplateProperty(d => d.SaveFileDialogServiceTemplate, out SaveFileDialogServiceTemplateProperty, out saveFileDialogServiceAccessor)
				.RegisterServiceTemplateProperty(d => d.ColorDialogServiceTemplate, out ColorDialogServiceTemplateProperty, out colorDialogServiceAccessor)
				.OverrideDefaultStyleKey();
		}

		#endregion Dependency Properties

		/// <summary>
		/// Rebuilt from scratch by UpdatePaletteColors, with one entry per color of CurrentPalette
		/// and each Index equal to the color's position in the palette.
		/// </summary>
		private readonly ObservableCollection<ColorViewModel> paletteColors;
		private readonly ICommand setNameCommand;
		private readonly ICommand loadPaletteCommand;
		private readonly ICommand savePaletteCommand;
		private readonly ICommand copyPaletteCommand;
		private readonly ICommand addColorCommand;
		private readonly ICommand removeColorCommand;
		private readonly ICommand clearColorsCommand;
		private readonly ICommand openColorDialogCommand;

		public ICommand SetNameCommand { get { return setNameCommand; } }
		public ICommand LoadPaletteCommand { get { return loadPaletteCommand; } }
		public ICommand SavePaletteCommand { get { return savePaletteCommand; } }
		public ICommand CopyPaletteCommand { get { return copyPaletteCommand; } }
		public ICommand AddColorCommand { get { return addColorCommand; } }
		public ICommand RemoveColorCommand { get { return removeColorCommand; } }
		public ICommand ClearColorsCommand { get { return clearColorsCommand; } }
		public ICommand OpenColorDialogCommand { get { return openColorDialogCommand; } }

		public ObservableCollection<ColorViewModel> PaletteColors {
			get { return paletteColors; }
		}
		/// <summary>
		/// With gives null when no item is selected, so every Can method checks CurrentPalette or
		/// SelectedItem for null before using it.
		/// </summary>
		public Palette CurrentPalette {
			get { return SelectedItem.With(x => SelectionModelHelper<IDiagramItem, Palette>.GetUnderlyingItem(x)); }
		}

		public PaletteRepository PaletteRepository {
			get { return (PaletteRepository)GetValue(PaletteRepositoryProperty); }
			set { SetValue(PaletteRepositoryProperty, value); }
		}
		public ColorViewModel SelectedColor {
			get { return (ColorViewModel)GetValue(SelectedColorProperty); }
			set { SetValue(SelectedColorProperty, value); }
		}

		protected void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action) {
			openFileDialogServiceAccessor(this, action);
		}
		public DataTemplate OpenFileDialogServiceTemplate {
			get { return (DataTemplate)GetValue(OpenFileDialogServiceTemplateProperty); }
			set { SetValue(OpenFileDialogServiceTemplateProperty, value); }
		}
		protected void DoWithSaveFileDialogService(Action<ISaveFileDialogService> action) {
			saveFileDialogServiceAccessor(this, action);
		}
		public DataTemplate SaveFileDialogServiceTemplate {
			get { return (DataTemplate)GetValue(SaveFileDialogServiceTemplateProperty); }
			set { SetValue(SaveFileDialogServiceTemplateProperty, value); }
		}
		protected void DoWithColorDialogService(Action<ICustomDialogService> action) {
			colorDialogServiceAccessor(this, action);
		}
		public DataTemplate ColorDialogServiceTemplate {
			get { return (DataTemplate)GetValue(ColorDialogServiceTemplateProperty); }
			set { SetValue(ColorDialogServiceTemplateProperty, value); }
		}

		/// <summary>
		/// SetName, LoadPalette and OpenColorDialog have no can-execute check, so OpenColorDialog
		/// has to reject predefined palettes on its own.
		/// </summary>
		public PaletteCollectionUITypeEditor() {
			paletteColors = new ObservableCollection<ColorViewModel>();
			setNameCommand = DelegateCommandFactory.Create<string>(SetName);
			loadPaletteCommand = DelegateCommandFactory.Create(LoadPalette);
			savePaletteCommand = DelegateCommandFactory.Create(SavePalette, CanSavePalette);
			copyPaletteCommand = DelegateCommandFactory.Create(CopyPalette, CanCopyPalette);
			addColorCommand = DelegateCommandFactory.Create(AddColor, CanAddColor);
			removeColorCommand = DelegateCommandFactory.Create(RemoveColor, CanRemoveColor);
			clearColorsCommand = DelegateCommandFactory.Create(ClearColors, CanClearColors);
			openColorDialogCommand = DelegateCommandFactory.Create(OpenColorDialog);
		}

		private void SetName(string name) {
			// An empty or already used name is rejected by raising PropertyChanged for Name, which
			// makes bindings read back the unchanged name and drops the edit.
			if(string.IsNullOrEmpty(name) || PaletteRepository.ContainsKey(name)) {
				(SelectedItem as SelectionModel<Palette>)
					.Do(x => x.RaisePropertyChanged(ExpressionHelper.GetPropertyName<Palette, string>(p => p.Name)));
			} else {
				PaletteCollectionUITypeEditorHelper.ChangePaletteName(controller, XRChartElementHelper.GetChartDiagramItem(controller.GetCollectionOwner()), PaletteRepository, CurrentPalette.Name, name);
				IMultiModel[] items = controller.GetCollectionEditorItems().ToArray();
				// Renaming can move the palette inside the repository, so it is found again by its
				// new name. For example, with 3 predefined palettes and the new name at repository
				// index 1, editor item 4 is selected.
				int index = PaletteRepository.IndexOfKey(name) + ((IPaletteRepository)PaletteRepository).PredefinedCount;
				SetSelected(items[index]);
			}
		}
		private void LoadPalette() {
			DoWithOpenFileDialogService(dialog => {
				dialog.Filter = "XtraCharts Palette (*.xcp)|*.xcp|All Files (*.*)|*.*";
				if(dialog.ShowDialog()) {
					using(System.IO.Stream stream = dialog.File.OpenRead()) {
						// A null result from the serializer means nothing is added.
						Palette palette = PaletteSerializer.LoadFromStream(null, stream);
						if(palette != null) {
							// A loaded name that is already taken is replaced with a unique one
							// based on it, so repository keys never repeat.
							if(PaletteRepository.PaletteNames
								.Any(x => x == palette.Name))
								PaletteSerializer.SetPaletteName(palette, NameGenerator.UniqueName(palette.Name, PaletteRepository.PaletteNames));
							IPalette iPalette = palette;
							// The same step CreatePalette applies to new palettes, done here
							// before the palette is inserted.
							iPalette.AddDefaultColorIfEmpty();
							AddItem(palette);
						}
					}
				}
			});
		}
		private void SavePalette() {
			DoWithSaveFileDialogService(dialog => {
				dialog.Filter = "XtraCharts Palette (*.xcp)|*.xcp|All Files (*.*)|*.*";
				dialog.DefaultFileName = CurrentPalette.Name;
				if(dialog.ShowDialog()) {
					using(System.IO.Stream stream = dialog.File.OpenWrite()) {
						// The file may already hold a longer palette, and OpenWrite does not
						// truncate it, so clearing it first keeps old bytes from trailing after
						// the new data.
						stream.SetLength(0);
						PaletteSerializer.SaveToStream(CurrentPalette, stream);
					}
				}
			});
		}
		private bool CanSavePalette() {
			return SelectedItem != null;
		}

		private void CopyPalette() {
			Palette copyPalette = (Palette)CurrentPalette.Clone();
			IPalette iPalette = copyPalette;
			// Both calls return the same name because nothing is added between them, so the copy's
			// name and display name match.
			iPalette.SetName(GeneratePaletteName());
			iPalette.SetDisplayName(GeneratePaletteName());
			AddItem(copyPalette);
		}
		private bool CanCopyPalette() {
			return SelectedItem != null;
		}

		protected override void AddItem(object item) {
			EditCollectionHelper.StandaloneCollectionModel<IDiagramItem, PaletteCollection, Palette> model = (EditCollectionHelper.StandaloneCollectionModel<IDiagramItem, PaletteCollection, Palette>)EditableCollectionModel;
			// A null item means the add command was used, so a fresh palette from CreateItem is
			// inserted instead.
			Palette newPalette = (Palette)(item ?? CreateItem());
			int insertIndex = PaletteCollectionUITypeEditorHelper.GetInsertIndex(PaletteRepository, newPalette);
			IPaletteRepository repository = PaletteRepository;
			// For example, with 2 predefined palettes and a helper index of 0, the palette goes to
			// editor position 2, and that same item is then selected.
			model.Insert(insertIndex + repository.PredefinedCount, newPalette);
			IMultiModel[] items = controller.GetCollectionEditorItems().ToArray();
			SetSelected(items[insertIndex + repository.PredefinedCount]);
		}

		private void AddColor() {
			// Passing CurrentPalette.Count as the index appends the new entry after the last
			// color.
			PaletteCollectionUITypeEditorHelper.InsertPaletteEntry(controller.GetEditorTransaction(), XRChartElementHelper.GetChartDiagramItem(controller.GetCollectionOwner()), PaletteRepository, CurrentPalette.Name, CurrentPalette.Count, new PaletteEntry(Palette.EmptyPaletteColor));
			UpdatePaletteColors();
		}
		private bool CanAddColor() {
			return CurrentPalette != null && !CurrentPalette.Predefined;
		}

		private void RemoveColor() {
			// The remove command is enabled whenever the palette has colors, so with no color
			// selected it does nothing.
			if(SelectedColor == null) return;
			PaletteCollectionUITypeEditorHelper.RemovePaletteEntry(controller.GetEditorTransaction(), XRChartElementHelper.GetChartDiagramItem(controller.GetCollectionOwner()), PaletteRepository, CurrentPalette.Name, SelectedColor.Index);
			UpdatePaletteColors();
		}
		private bool CanRemoveColor() {
			return CurrentPalette != null && !CurrentPalette.Predefined && !CurrentPalette.IsEmpty;
		}

		private void ClearColors() {
			PaletteCollectionUITypeEditorHelper.ClearPaletteEntries(controller.GetEditorTransaction(), XRChartElementHelper.GetChartDiagramItem(controller.GetCollectionOwner()), PaletteRepository, CurrentPalette.Name);
			UpdatePaletteColors();
		}
		private bool CanClearColors() {
			return CurrentPalette != null && !CurrentPalette.Predefined && !CurrentPalette.IsEmpty;
		}

		private void UpdatePaletteColors() {
			// With no color selected the old position is taken as 0, so the first color ends up
			// selected.
			int oldIndex = SelectedColor.Return(x => x.Index, () => 0);
			int index = 0;
			paletteColors.Clear();
			// Needs a selected palette; OnSelectedItemChanged skips this call when the selection
			// is null.
			foreach(PaletteEntry entry in CurrentPalette) {
				paletteColors.Add(new ColorViewModel(index++, entry.Color));
			}
			SetSelectedColor(oldIndex);
		}
		/// <summary>
		/// Traced: with 5 colors after removing index 4, count 4 and old index 4 select the last
		/// (index 3); old index 2 with 5 colors selects index 2; an empty list selects null through
		/// LastOrDefault.
		/// </summary>
		private void SetSelectedColor(int oldIndex) {
			if(oldIndex >= paletteColors.Count)
				SelectedColor = paletteColors.LastOrDefault();
			else if(oldIndex > 0 && oldIndex < paletteColors.Count)
				SelectedColor = paletteColors.ElementAt(oldIndex);
			else
				SelectedColor = paletteColors.FirstOrDefault();
		}

		private string GeneratePaletteName() {
			// The localized Custom string is made unique against every name already in the
			// repository.
			return NameGenerator.UniqueName(ChartLocalizer.GetString(ChartStringId.Custom), PaletteRepository.PaletteNames);
		}
		private Palette CreatePalette(string name) {
			IPalette iPalette = new Palette(name);
			iPalette.AddDefaultColorIfEmpty();
			return (Palette)iPalette;
		}
		
		private void OpenColorDialog() {
			if(CurrentPalette.Predefined)
				return;
			DoWithColorDialogService(dialog => {
				// The dialog gets SelectedColor itself, and after confirmation that object's Color
				// is written into the palette entry at its Index.
				if(dialog.ShowDialog("Color", SelectedColor)) {
					PaletteCollectionUITypeEditorHelper.ChangePaletteEntry(controller.GetEditorTransaction(), XRChartElementHelper.GetChartDiagramItem(controller.GetCollectionOwner()), PaletteRepository, CurrentPalette.Name, SelectedColor.Index, new PaletteEntry(SelectedColor.Color));
					UpdatePaletteColors();
				}
			});
		}

		protected override void OnSelectedItemChanged() {
			base.OnSelectedItemChanged();
			if(SelectedItem == null)
				return;
			// Refreshing here keeps the color list in step with whichever palette is now selected.
			UpdatePaletteColors();
		}

		public override object CreateItem() {
			return CreatePalette(GeneratePaletteName());
		}
		protected override bool CanExecuteRemoveItemCommand() {
			// No selection or a predefined palette gives false, so predefined palettes can't be
			// removed.
			return base.CanExecuteRemoveItemCommand() && CurrentPalette.Return(x => !x.Predefined, () => false);
		}
	}
}
