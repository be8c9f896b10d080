/*
 * Enumerations and event-handler delegates describing layout, drawing, input and dialog options
 * for a forms-style UI layer. Nothing here holds state or logic: each enum only fixes the integer
 * each option maps to, and each delegate fixes the (sender, args) signature that subscribers must
 * match. Members without explicit values count up from zero in declaration order, so reordering
 * them changes the numbers that casts or stored values see.
 */
namespace Stimulsoft.System.Windows.Forms {

	/// <summary>
	/// Members are distinct powers of two, so they combine bitwise; Top | Left yields 5, and None
	/// (0) means no edge.
	/// </summary>
	public enum AnchorStyles {
		Top = 1,
		Bottom = 2,
		Left = 4,
		Right = 8,
		None = 0
	}

	public enum AutoScaleMode {
		None,
		Font,
		Dpi,
		Inherit,
	}

	public enum AutoSizeMode {
		GrowAndShrink = 0,
		GrowOnly = 1,
	}

	/// <summary>
	/// Left through Middle take implicit values 0 to 4, while All is fixed at 7 rather than
	/// following on at 5.
	/// </summary>
	public enum Border3DSide {
		Left,
		Top,
		Right,
		Bottom,
		Middle,
		All = 7
	}

	public enum Border3DStyle {
		Adjust = 0,
		Bump = 1,
		Etched = 2,
		Flat = 3,
		Raised = 4,
		RaisedInner = 5,
		RaisedOuter = 6,
		Sunken = 7,
		SunkenOuter = 8,
	}

	public enum BorderStyle {
		None = 0,
		FixedSingle = 1,
		Fixed3D = 2,
	}

	public enum ButtonState {
		Checked,
		Flat,
		Inactive,
		Normal,
		Pushed,
		All
	}

	public enum CheckState {
        Unchecked,
        Checked,
        Indeterminate,
    }

	/// <summary>
	/// Each value equals its bits per pixel, so casting Depth24Bit to int yields 24.
	/// </summary>
	public enum ColorDepth {
		Depth4Bit = 4,
		Depth8Bit = 8,
		Depth16Bit = 16,
		Depth24Bit = 24,
		Depth32Bit = 32,
	}

	public enum ComboBoxStyle {
		Simple,
		DropDown,
		DropDownList,
	}

	public enum DataGridLineStyle {
		None = 0,
		Solid = 1,
	}

	public enum DataGridViewAutoSizeColumnMode {
		None = 0,
	}

	public enum DataGridViewColumnSortMode {
		NotSortable = 0,
		Automatic = 1,
		Programmatic = 2
	}

	public enum DataGridViewTriState {
		NotSet = 0,
		True = 1,
		False = 2,
	}

	/// <summary>
	/// Values are powers of two (1, 2, 4, 8), leaving 0 unnamed, so default(DateTimePickerFormat)
	/// matches no member.
	/// </summary>
	public enum DateTimePickerFormat {
		Long = 1,
		Short = 2,
		Time = 4,
		Custom = 8,
	}

	public enum DockStyle {
		None,
		Top,
		Bottom,
		Left,
		Right,
		Fill
	}

	/// <summary>
	/// Like the other handler delegates here, this takes the raising object as sender plus an
	/// event-specific args object.
	/// </summary>
	public delegate void DragEventHandler(object sender, DragEventArgs e);

	public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e);

	/// <summary>
	/// Values run 0 to 11 in declaration order with None last at 11, so the default value 0 is
	/// Checked.
	/// </summary>
	public enum DrawItemState {
		Checked = 0,
		ComboBoxEdit = 1,
		Default = 2,
		Disabled = 3,
		Focus = 4,
		Grayed = 5,
		HotLight = 6,
		Inactive = 7,
		NoAccelerator = 8,
		NoFocusRect = 9,
		Selected = 10,
		None = 11,
	}

	public enum DrawMode {
		Normal = 0,
		OwnerDrawFixed = 1,
		OwnerDrawVariable = 2,
	}

	public delegate void DrawToolTipEventHandler(object sender, DrawToolTipEventArgs e);

	public delegate void DrawTreeNodeEventHandler(object sender, DrawTreeNodeEventArgs e);

	/// <summary>
	/// Implicit values start with Manual at 0, so an unset field reads as Manual.
	/// </summary>
	public enum FormStartPosition {
		Manual,
		CenterScreen,
		WindowsDefaultLocation,
		WindowsDefaultBounds,
		CenterParent,
	}

	public enum FormWindowState {
        Normal,
        Minimized,
        Maximized,
    }

	public enum FrameStyle {
        Dashed,
        Thick,
    }

	public enum HorizontalAlignment {
        Left,
        Right,
        Center,
    }

	public enum ItemActivation {
		Standard = 0,
		OneClick = 1,
		TwoClick = 2,
	}

	public delegate void KeyEventHandler(object sender, KeyEventArgs e);

	public enum LeftRightAlignment {
        Left,
        Right
    }

	public delegate void MeasureItemEventHandler(object sender, MeasureItemEventArgs e);

	public enum MessageBoxButtons {
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel,
    }

	/// <summary>
	/// With no explicit values Left is 0 and None is 2, so default(MouseButtons) is Left.
	/// </summary>
	public enum MouseButtons {
        Left,
        Middle,
        None,
        Right,
        XButton1,
        XButton2,
    }

	public delegate void MouseEventHandler(object sender, MouseEventArgs e);

	public enum Orientation {
		Horizontal,
		Vertical,
	}

	public enum PictureBoxSizeMode {
		Normal,
		StretchImage,
		AutoSize,
		CenterImage,
		Zoom,
	}

	public delegate void PopupEventHandler(object sender, PopupEventArgs e);

	public enum PropertySort {
		Alphabetical,
		Categorized,
		CategorizedAlphabetical,
		NoSort,
	}

	public delegate void QueryContinueDragEventHandler(object sender, QueryContinueDragEventArgs e);

	public enum RightToLeft {
		No,
		Yes,
		Inherit,
	}

	public enum SelectionMode {
		None = 0,
		One = 1,
		MultiSimple = 2,
		MultiExtended = 3,
	}

	public enum SizeGripStyle {
		Auto,
		Show,
		Hide
	}

	/// <summary>
	/// Members are consecutive integers 0 through 27 and Bottom is 0, so default(TextFormatFlags)
	/// equals Bottom.
	/// </summary>
	public enum TextFormatFlags {
		Bottom = 0,
		Default = 1,
		EndEllipsis = 2,
		ExpandTabs = 3,
		ExternalLeading = 4,
		GlyphOverhangPadding = 5,
		HidePrefix = 6,
		HorizontalCenter = 7,
		Internal = 8,
		Left = 9,
		LeftAndRightPadding = 10,
		ModifyString = 11,
		NoClipping = 12,
		NoFullWidthCharacterBreak = 13,
		NoPadding = 14,
		NoPrefix = 15,
		PathEllipsis = 16,
		PrefixOnly = 17,
		PreserveGraphicsClipping = 18,
		PreserveGraphicsTranslateTransform = 19,
		Right = 20,
		RightToLeft = 21,
		SingleLine = 22,
		TextBoxControl = 23,
		Top = 24,
		VerticalCenter = 25,
		WordBreak = 26,
		WordEllipsis = 27,
	}

	public delegate void TreeViewCancelEventHandler(object sender, TreeViewCancelEventArgs e);

	public enum TreeViewDrawMode {
		Normal,
		OwnerDrawText,
		OwnerDrawAll,
	}

	public delegate void TreeViewEventHandler(object sender, TreeViewEventArgs e);

	/// <summary>
	/// LargeIcon is explicitly 0 and therefore the default view.
	/// </summary>
	public enum View {
		LargeIcon = 0,
		Details = 1,
		SmallIcon = 2,
		List = 3,
		Tile = 4,
	}

	/// <summary>
	/// Values run 0 through 4, with Uninitialized at 0 as the enum's default.
	/// </summary>
	public enum WebBrowserReadyState {
        Uninitialized = 0,
        Loading = 1,
        Loaded = 2,
        Interactive = 3,
        Complete = 4,
    }
}
