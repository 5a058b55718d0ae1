/*
 * Shows a caption built from a localized text, the unit of a physical quantity in brackets, an
 * optional second caption after a slash, and a trailing colon. The unit system manager comes from
 * the hosting form when the handle is created; until then UpdateText returns without touching
 * Text, so properties set earlier only take effect at that point. Text is rebuilt on every display
 * property change, on a "UnitSystem" change from the manager, and on a "CurrentLanguage" change
 * from the text service.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	class NumberLabel : Label
	{
		UnitSystemManager m_UnitSystemManager;
		PhysicalQuantityType? m_PhysicalQuantityType;
		string m_AlternativeUnit;
		string m_AlternativeTextId;
		string m_AlternativeBaseText;
		bool m_HideColonSuffix;
		/// <summary>
		/// Form name captured at handle creation; it prefixes the default text id derived from the
		/// control name.
		/// </summary>
		string m_FormName;
		NumberLabelOutputDescription m_SecondLabelOutputDescription;

		public NumberLabel()
		{
			this.AutoEllipsis = true;
		}

		[DefaultValue(null)]
		public PhysicalQuantityType? PhysicalQuantityType
		{
			get
			{
				return this.m_PhysicalQuantityType;
			}
			set
			{
				if (m_PhysicalQuantityType != value)
				{
					m_PhysicalQuantityType = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(false)]
		public bool HideColonSuffix
		{
			get
			{
				return this.m_HideColonSuffix;
			}
			set
			{
				if (m_HideColonSuffix != value)
				{
					m_HideColonSuffix = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(null)]
		public string AlternativeUnit
		{
			get
			{
				return this.m_AlternativeUnit;
			}
			set
			{
				if (this.m_AlternativeUnit != value)
				{
					this.m_AlternativeUnit = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(null)]
		public string AlternativeTextId
		{
			get
			{
				return this.m_AlternativeTextId;
			}
			set
			{
				if (this.m_AlternativeTextId != value)
				{
					this.m_AlternativeTextId = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(null)]
		public string AlternativeBaseText
		{
			get
			{
				return this.m_AlternativeBaseText;
			}
			set
			{
				if (this.m_AlternativeBaseText != value)
				{
					this.m_AlternativeBaseText = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(null)]
		public NumberLabelOutputDescription SecondLabelOutputDescription
		{
			get
			{
				return this.m_SecondLabelOutputDescription;
			}
			set
			{
				if (this.m_SecondLabelOutputDescription != value)
				{
					this.m_SecondLabelOutputDescription = value;
					UpdateText();
				}
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// At design time no manager is looked up and no handlers are attached, so the label
			// keeps its designer text.
			if (!UIUtilities.IsDesignerHosted(this))
			{
				Form form = this.FindForm();
				this.m_FormName = form.Name;
				// The hosting form must implement IUnitSystemMangerSupport; a form that does not
				// makes this cast throw.
				IUnitSystemMangerSupport support = (IUnitSystemMangerSupport)form;
				m_UnitSystemManager = support.UnitSystemManager;
				if (m_UnitSystemManager == null)
				{
					throw new System.NotSupportedException();
				}

				m_UnitSystemManager.PropertyChanged += UnitSystemManager_PropertyChanged;
				TextService.Instance.PropertyChanged += Instance_PropertyChanged;

				UpdateText();

				this.Refresh();
			}
		}

		void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentLanguage")
			{
				UpdateText();
			}
		}

		void UpdateText()
		{
			if (m_UnitSystemManager == null)
			{
				return;
			}

			// Text source precedence: AlternativeBaseText, then AlternativeTextId looked up in the
			// text service, then the id "<form>.<control>.Text"; with none available the caption
			// is empty, since StringBuilder treats null as empty.
			string alternativeBaseText = m_AlternativeBaseText;
			if (string.IsNullOrEmpty(alternativeBaseText))
			{
				string textId = m_AlternativeTextId;
				if (string.IsNullOrEmpty(m_AlternativeTextId) && !string.IsNullOrEmpty(this.Name))
				{
					textId = m_FormName + "." + this.Name + ".Text";
				}

				alternativeBaseText = string.IsNullOrEmpty(textId) ? null : TextService.Get(textId);
			}

			StringBuilder builder = new StringBuilder(alternativeBaseText);
			string unit = null;

			// A set PhysicalQuantityType takes the unit from the current unit system and
			// AlternativeUnit is ignored. Example: caption "Temperatur", unit "K", colon shown
			// gives "Temperatur [K]:"; with no caption it is "[K]:".
			if (m_PhysicalQuantityType.HasValue)
			{
				unit = m_UnitSystemManager.GetUnit(m_PhysicalQuantityType.Value);
			}
			else
			{
				unit = m_AlternativeUnit;
			}

			if (!string.IsNullOrEmpty(unit))
			{
				if (!string.IsNullOrEmpty(alternativeBaseText))
				{
					builder.Append(" ");
				}

				builder.Append("[");
				builder.Append(unit);
				builder.Append("]");
			}

			// The second part is skipped entirely without a text id, and the colon still goes
			// after it, as in "A [x] / B [y]:".
			if(SecondLabelOutputDescription != null && !string.IsNullOrEmpty(SecondLabelOutputDescription.AlternativeTextId))
			{
				builder.Append(" / ");
				builder.Append(CreateText(m_UnitSystemManager, SecondLabelOutputDescription.AlternativeTextId, SecondLabelOutputDescription.PhysicalQuantityType, SecondLabelOutputDescription.AlternativeUnit));
			}

			if (!m_HideColonSuffix)
			{
				builder.Append(":");
			}

			this.Text = builder.ToString();
		}

		/// <summary>
		/// Builds caption and bracketed unit like UpdateText, but always looks the caption up by
		/// id, with no form-based default id and no colon.
		/// </summary>
		static string CreateText(UnitSystemManager unitManager, string textId, PhysicalQuantityType? type, string alternativeUnit)
		{
			string alternativeBaseText = TextService.Get(textId);

			StringBuilder builder = new StringBuilder(alternativeBaseText);
			string unit = null;

			if (type.HasValue)
			{
				unit = unitManager.GetUnit(type.Value);
			}
			else
			{
				unit = alternativeUnit;
			}

			if (!string.IsNullOrEmpty(unit))
			{
				if (!string.IsNullOrEmpty(alternativeBaseText))
				{
					builder.Append(" ");
				}

				builder.Append("[");
				builder.Append(unit);
				builder.Append("]");
			}

			return builder.ToString();
		}

		void UnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "UnitSystem")
			{
				UpdateText();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Handlers are only attached once a manager was found, so the same condition gates
			// their removal.
			if (m_UnitSystemManager != null)
			{
				m_UnitSystemManager.PropertyChanged -= UnitSystemManager_PropertyChanged;
				TextService.Instance.PropertyChanged -= Instance_PropertyChanged;
			}

			base.Dispose(disposing);
		}
	}
}
