/*
 * Label that shows a caption, the unit of a quantity in brackets, an optional second caption with
 * its unit after a slash, and a trailing colon. When its handle is created outside the designer it
 * takes the unit manager from its form. From then on, every property change, every unit system
 * change and every change of the text service's current language rebuilds the text. Before that,
 * setters only store values because UpdateText returns early.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
namespace CalvoNor.Net {
	internal class NumberLabel : Label {
		private UnitSystemManager m_UnitSystemManager;
		private PhysicalQuantityType? m_PhysicalQuantityType;
		private string m_AlternativeUnit;
		private string m_AlternativeTextId;
		private string m_AlternativeBaseText;
		private bool m_HideColonSuffix;
		private string m_FormName;
		private NumberLabelOutputDescription m_SecondLabelOutputDescription;

		public NumberLabel() {
			AutoEllipsis = true;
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

		[DefaultValue(false)]
		public bool HideColonSuffix {
			get {
				return m_HideColonSuffix;
			}
			set {
				if (m_HideColonSuffix != value) {
					m_HideColonSuffix = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(null)]
		public string AlternativeUnit {
			get {
				return m_AlternativeUnit;
			}
			set {
				if (m_AlternativeUnit != value) {
					m_AlternativeUnit = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(null)]
		public string AlternativeTextId {
			get {
				return m_AlternativeTextId;
			}
			set {
				if (m_AlternativeTextId != value) {
					m_AlternativeTextId = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(null)]
		public string AlternativeBaseText {
			get {
				return m_AlternativeBaseText;
			}
			set {
				if (m_AlternativeBaseText != value) {
					m_AlternativeBaseText = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(null)]
		public NumberLabelOutputDescription SecondLabelOutputDescription {
			get {
				return m_SecondLabelOutputDescription;
			}
			set {
				if (m_SecondLabelOutputDescription != value) {
					m_SecondLabelOutputDescription = value;
					UpdateText();
				}
			}
		}

		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			// Requires the label to sit on a form that implements IUnitSystemMangerSupport with a
			// non-null manager; otherwise the cast or the check throws.
			if (!UIUtilities.IsDesignerHosted(this)) {
				Form form = FindForm();
				// The form name is the prefix of the default text id built in UpdateText.
				m_FormName = form.Name;
				IUnitSystemMangerSupport support = (IUnitSystemMangerSupport)form;
				m_UnitSystemManager = support.UnitSystemManager;
				if (m_UnitSystemManager == null) {
					throw new NotSupportedException();
				}
				m_UnitSystemManager.PropertyChanged += new PropertyChangedEventHandler(UnitSystemManager_PropertyChanged);
				// Both subscriptions are removed in Dispose, which only does so once the manager
				// is set.
				TextService.Instance.PropertyChanged += new PropertyChangedEventHandler(Instance_PropertyChanged);
				UpdateText();
				Refresh();
			}
		}

		private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "CurrentLanguage") {
				UpdateText();
			}
		}

		private void UpdateText() {
			if (m_UnitSystemManager == null) {
				return;
			}
			// Caption source: AlternativeBaseText as is, else the text for AlternativeTextId, else
			// the text for "<form name>.<label name>.Text", e.g. "MainForm.lblFlow.Text". With no
			// id and no Name the caption stays null.
			string baseText = m_AlternativeBaseText;
			if (string.IsNullOrEmpty(baseText)) {
				string textId = m_AlternativeTextId;
				if (string.IsNullOrEmpty(m_AlternativeTextId) && !string.IsNullOrEmpty(Name)) {
					textId = m_FormName + "." + Name + ".Text";
				}
				baseText = string.IsNullOrEmpty(textId) ? null : TextService.Get(textId);
			}
			StringBuilder builder = new StringBuilder(baseText);
			string unit;
			// A set PhysicalQuantityType wins over AlternativeUnit, so the unit follows the
			// current unit system.
			if (m_PhysicalQuantityType.HasValue) {
				unit = m_UnitSystemManager.GetUnit(m_PhysicalQuantityType.Value);
			} else {
				unit = m_AlternativeUnit;
			}
			if (!string.IsNullOrEmpty(unit)) {
				// A space appears only between a caption and a unit: caption "Flow" with unit
				// "m3/h" gives "Flow [m3/h]", a unit alone gives "[m3/h]".
				if (!string.IsNullOrEmpty(baseText)) {
					builder.Append(" ");
				}
				builder.Append("[");
				builder.Append(unit);
				builder.Append("]");
			}
			// The second part needs its own text id, has no form-name fallback and gets no colon
			// of its own, giving e.g. "Flow [m3/h] / Speed [m/s]:".
			if (SecondLabelOutputDescription != null && !string.IsNullOrEmpty(SecondLabelOutputDescription.AlternativeTextId)) {
				builder.Append(" / ");
				builder.Append(CreateText(m_UnitSystemManager, SecondLabelOutputDescription.AlternativeTextId,
					SecondLabelOutputDescription.PhysicalQuantityType, SecondLabelOutputDescription.AlternativeUnit));
			}
			if (!m_HideColonSuffix) {
				builder.Append(":");
			}
			Text = builder.ToString();
		}

		/// <summary>
		/// Same caption-plus-bracketed-unit rule as UpdateText, but the caption always comes from
		/// the text id.
		/// </summary>
		private static string CreateText(UnitSystemManager unitManager, string textId, PhysicalQuantityType? type, string alternativeUnit) {
			string text = TextService.Get(textId);
			StringBuilder builder = new StringBuilder(text);
			string unit;
			if (type.HasValue) {
				unit = unitManager.GetUnit(type.Value);
			} else {
				unit = alternativeUnit;
			}
			if (!string.IsNullOrEmpty(unit)) {
				if (!string.IsNullOrEmpty(text)) {
					builder.Append(" ");
				}
				builder.Append("[");
				builder.Append(unit);
				builder.Append("]");
			}
			return builder.ToString();
		}

		private void UnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "UnitSystem") {
				UpdateText();
			}
		}

		protected override void Dispose(bool disposing) {
			// The manager is set only when OnHandleCreated ran outside the designer, so this tells
			// whether the handlers were attached.
			if (m_UnitSystemManager != null) {
				m_UnitSystemManager.PropertyChanged -= new PropertyChangedEventHandler(UnitSystemManager_PropertyChanged);
				TextService.Instance.PropertyChanged -= new PropertyChangedEventHandler(Instance_PropertyChanged);
			}
			base.Dispose(disposing);
		}
	}
}
