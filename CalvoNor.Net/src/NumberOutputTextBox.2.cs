/*
 * Read-only, right-aligned text box that shows a value held in default units, converted and
 * formatted through the form's unit manager and optionally followed by a second value. It attaches
 * to the manager when its handle is created outside the designer. From then on, every property
 * setter and each unit system change rebuild the text, and before that setters only store values.
 * Value, SecondValue and SecondValueDescription are hidden from the designer and set from code.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
namespace CalvoNor.Net {
	internal class NumberOutputTextBox : TextBox {
		private double? m_Value;
		private double? m_SecondValue;
		private NumberValueOutputDescription m_SecondValueDescription;
		private int m_ExtraPrecision;
		private PhysicalQuantityType? m_PhysicalQuantityType;
		private bool m_AppendUnit;
		private int? m_Precision;
		private UnitSystemManager m_UnitSystemManager;

		public NumberOutputTextBox() {
			TextAlign = HorizontalAlignment.Right;
			ReadOnly = true;
			Margin = new Padding(4);
		}
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			if (!UIUtilities.IsDesignerHosted(this)) {
				Form form = FindForm();
				// The containing form must implement IUnitSystemMangerSupport and supply a
				// non-null manager, or this throws.
				IUnitSystemMangerSupport support = (IUnitSystemMangerSupport)form;
				if (support == null) {
					throw new NullReferenceException("support");
				}
				m_UnitSystemManager = support.UnitSystemManager;
				if (m_UnitSystemManager == null) {
					throw new NotSupportedException();
				}
				m_UnitSystemManager.PropertyChanged += new PropertyChangedEventHandler(UnitSystemManager_PropertyChanged);
				UpdateText();
			}
		}
		[DefaultValue(0)]
		public int ExtraPrecision {
			get {
				return m_ExtraPrecision;
			}
			set {
				if (m_ExtraPrecision != value) {
					m_ExtraPrecision = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(false)]
		public bool AppendUnit {
			get {
				return m_AppendUnit;
			}
			set {
				if (m_AppendUnit != value) {
					m_AppendUnit = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(null)]
		public PhysicalQuantityType? PhysicalQuantityType {
			get {
				return m_PhysicalQuantityType;
			}
			set {
				if (m_PhysicalQuantityType != value) {
					m_PhysicalQuantityType = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(null)]
		public int? Precision {
			get {
				return m_Precision;
			}
			set {
				if (m_Precision != value) {
					m_Precision = value;
					UpdateText();
				}
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(null)]
		public double? Value {
			get {
				return m_Value;
			}
			set {
				if (m_Value != value) {
					m_Value = value;
					UpdateText();
				}
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(null)]
		public double? SecondValue {
			get {
				return m_SecondValue;
			}
			set {
				if (m_SecondValue != value) {
					m_SecondValue = value;
					UpdateText();
				}
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(null)]
		public NumberValueOutputDescription SecondValueDescription {
			get {
				return m_SecondValueDescription;
			}
			set {
				if (m_SecondValueDescription != value) {
					m_SecondValueDescription = value;
					UpdateText();
				}
			}
		}

		private void UpdateText() {
			if (m_UnitSystemManager == null) {
				return;
			}
			if (UIUtilities.IsDesignerHosted(this)) {
				return;
			}
			// A null Value clears the text even when SecondValue is set.
			if (!m_Value.HasValue) {
				Text = null;
				return;
			}
			string text = GetValueAsString(m_UnitSystemManager, m_PhysicalQuantityType, m_Value.Value, m_AppendUnit, m_Precision, m_ExtraPrecision);
			// The second value shows only when it and its description are both set, e.g. "12.5
			// (45.0)" for AlternativAngabe and "12.5 / 45.0" for any other output type.
			if (m_SecondValue.HasValue && m_SecondValueDescription != null) {
				string secondText = GetValueAsString(m_UnitSystemManager, m_SecondValueDescription.PhysicalQuantityType, m_SecondValue.Value,
					m_SecondValueDescription.AppendUnit, m_SecondValueDescription.Precision, m_SecondValueDescription.ExtraPrecision);
				if (m_SecondValueDescription.AlternativAusgabeTyp == AlternativAusgabeTyp.AlternativAngabe) {
					text = text + " (" + secondText + ")";
				} else {
					text = text + " / " + secondText;
				}
			}
			Text = text;
		}
		private static string GetValueAsString(UnitSystemManager unitSystemManager, PhysicalQuantityType? type, double value,
				bool appendUnit, int? precision, int extraPrecision) {
			// With a quantity type the manager converts from default units and uses the type's
			// precision plus extraPrecision; the precision argument is then ignored.
			if (type.HasValue) {
				return unitSystemManager.ConvertToDisplayText(type.Value, value, appendUnit, extraPrecision);
			}
			// Without a type the value is shown unconverted with precision decimals: precision 2
			// gives format "0.00", so 3.14159 becomes "3.14"; extraPrecision and appendUnit have
			// no effect here.
			if (precision.HasValue) {
				string format = "0.".PadRight(2 + precision.Value, '0');
				return value.ToString(format, CultureInfo.CurrentCulture);
			}
			// With neither a type nor a precision, a placeholder text is shown instead of the
			// number.
			return "<missing format>";
		}
		private void UnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "UnitSystem") {
				UpdateText();
			}
		}
		protected override void Dispose(bool disposing) {
			// The handler is attached only if OnHandleCreated ran outside the designer.
			if (m_UnitSystemManager != null) {
				m_UnitSystemManager.PropertyChanged -= new PropertyChangedEventHandler(UnitSystemManager_PropertyChanged);
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Text for debugging such as "NumberOutputTextBox (Temperature): 21.5"; the value is in
		/// default units, not converted.
		/// </summary>
		public override string ToString() {
			StringBuilder builder = new StringBuilder("NumberOutputTextBox");
			if (PhysicalQuantityType.HasValue) {
				builder.Append(" (");
				builder.Append(PhysicalQuantityType.Value.ToString());
				builder.Append(")");
			}
			builder.Append(": ");
			builder.Append(Value.HasValue ? Value.ToString() : "null");
			return builder.ToString();
		}
	}
}
