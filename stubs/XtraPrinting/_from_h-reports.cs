// Plain stand-in for the framework's printing types (DevExpress.XtraPrinting), written from the library's calls; added by h-reports for the owner to fold in.
using System;

namespace DevExpress.XtraPrinting {
	public class BrickEventArgs : EventArgs { public BrickEventArgs(Brick brick) { Brick = brick; } public Brick Brick { get; private set; } }
	public delegate void BrickEventHandler(object sender, BrickEventArgs e);
}
