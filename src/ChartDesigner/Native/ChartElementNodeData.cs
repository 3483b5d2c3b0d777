namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	enum ChartElementNodeData {
		None,
		DataSource,
		Points,
	}
}
