/*
 * Displays a read-only, right-aligned number formatted through the hosting form's unit system
 * manager, optionally followed by a second number in parentheses or after a slash. Every property
 * change, and every "UnitSystem" change reported by the manager, rebuilds Text from the stored
 * values; before the handle exists, or in the designer, rebuilding is skipped and OnHandleCreated
 * catches up. Before each formatting pass the ConverterParameterRequested event is raised so a
 * subscriber can supply the converter argument passed on to the manager.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	class NumberOutputTextBox : TextBox
	{
		double? m_Value;
		double? m_SecondValue;
		NumberValueOutputDescription m_SecondValueDescription;
		int m_ExtraPrecision;
		PhysicalQuantityType? m_PhysicalQuantityType;
		bool m_AppendUnit;
		int? m_Precision;
		UnitSystemManager m_UnitSystemManager;

		public event EventHandler<ConverterParameterRequestedEventArgs> ConverterParameterRequested;

		public NumberOutputTextBox()
		{
			this.TextAlign = HorizontalAlignment.Right;
			this.ReadOnly = true;
			this.Margin = new Padding(4);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (!UIUtilities.IsDesignerHosted(this))
			{
				Form form = this.FindForm();
				IUnitSystemMangerSupport support  = (IUnitSystemMangerSupport)form;
				// A control not placed on a form gives a null form, and casting null yields null,
				// which is reported here.
				if (support == null)
				{
					throw new NullReferenceException("support");
				}

				m_UnitSystemManager = support.UnitSystemManager;
				if (m_UnitSystemManager == null)
				{
					throw new NotSupportedException();
				}

				m_UnitSystemManager.PropertyChanged += UnitSystemManager_PropertyChanged;
				UpdateText();
			}
		}

		/// <summary>
		/// Extra digits passed to the manager's conversion; only used when PhysicalQuantityType is
		/// set.
		/// </summary>
		[DefaultValue(0)]
		public int ExtraPrecision
		{
			get
			{
				return this.m_ExtraPrecision;
			}
			set
			{
				if (m_ExtraPrecision != value)
				{
					m_ExtraPrecision = value;
					UpdateText();
				}
			}
		}

		[DefaultValue(false)]
		public bool AppendUnit
		{
			get
			{
				return this.m_AppendUnit;
			}
			set
			{
				if (m_AppendUnit != value)
				{
					m_AppendUnit = value;
					UpdateText();
				}
			}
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

		/// <summary>
		/// Fixed decimal count used only when no PhysicalQuantityType is set.
		/// </summary>
		[DefaultValue(null)]
		public int? Precision
		{
			get
			{
				return this.m_Precision;
			}
			set
			{
				if (m_Precision != value)
				{
					m_Precision = value;
					UpdateText();
				}
			}
		}

		/// <summary>Ruft den Wert der OutputText box ab.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(null)]
		public double? Value 
		{
			get
			{
				return this.m_Value; 
			}
			set 
			{
				if (m_Value != value)
				{
					this.m_Value = value;
					UpdateText();
				}
			}
		}

		/// <summary>
		/// Ruft den zweiten Wert der OutputText box ab.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(null)]
		public double? SecondValue
		{
			get
			{
				return this.m_SecondValue;
			}
			set
			{
				if (this.m_SecondValue != value)
				{
					this.m_SecondValue = value;
					UpdateText();
				}
			}
		}

		/// <summary>
		/// Ruft die secondValueDescription ab oder legt sie fest.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(null)]
		public NumberValueOutputDescription SecondValueDescription 
		{
			get
			{
				return this.m_SecondValueDescription; 
			}
			set
			{
				if (m_SecondValueDescription != value)
				{
					m_SecondValueDescription = value;
					UpdateText();
				}
			}
		}

		void UpdateText()
		{
			if (m_UnitSystemManager == null)
			{
				return;
			}

			if (UIUtilities.IsDesignerHosted(this))
			{
				return;
			}

			// Without a primary value the box is cleared, even if a second value is set.
			if (m_Value == null)
			{
				Text = null;
				return;
			}

			string newText = GetValueAsString(m_UnitSystemManager, m_PhysicalQuantityType, m_Value.Value, m_AppendUnit, m_Precision, m_ExtraPrecision, GetCurrentConverterParameter(false));

			// The second value needs both the value and its description; AlternativAngabe gives
			// "12.5 (45.1)", any other type gives "12.5 / 45.1".
			if (m_SecondValue != null && m_SecondValueDescription != null)
			{
				string secondValueAsString = GetValueAsString(m_UnitSystemManager, m_SecondValueDescription.PhysicalQuantityType, m_SecondValue.Value, m_SecondValueDescription.AppendUnit, m_SecondValueDescription.Precision, m_SecondValueDescription.ExtraPrecision, GetCurrentConverterParameter(true));

				if (m_SecondValueDescription.AlternativAusgabeTyp == AlternativAusgabeTyp.AlternativAngabe)
				{
					newText += " (" + secondValueAsString + ")";
				}
				else
				{
					newText += " / " + secondValueAsString;
				}
			}

			Text = newText;
		}

		/// <summary>
		/// A quantity type wins and formatting is left to the manager, ignoring precision;
		/// otherwise precision builds a custom format, e.g. 2 pads "0." to "0.00", so 3.14159 shows
		/// as "3.14" with the current culture's separator. With neither, the fixed text
		/// "&lt;missing format&gt;" is returned.
		/// </summary>
		static string GetValueAsString(UnitSystemManager unitSystemManager, PhysicalQuantityType? type, double value, bool appendUnit, int? precision, int extraPrecision, object converterParameter)
		{
			if (type != null)
			{
				return unitSystemManager.ConvertToDisplayText(type.Value, value, appendUnit, extraPrecision, converterParameter);
			}
			else if (precision.HasValue)
			{
				string format = "0.".PadRight(2 + precision.Value, '0');
				return value.ToString(format, CultureInfo.CurrentCulture);
			}

			return "<missing format>";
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
			// Matches the subscription made in OnHandleCreated; removal is skipped when no manager
			// was ever found.
			if (m_UnitSystemManager != null)
			{
				m_UnitSystemManager.PropertyChanged -= UnitSystemManager_PropertyChanged;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Debug text such as "NumberOutputTextBox (AirVolume): 1.5", or ending in ": null" without
		/// a value.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder("NumberOutputTextBox");

			if (m_PhysicalQuantityType.HasValue)
			{
				builder.Append(" (");
				builder.Append(m_PhysicalQuantityType.Value.ToString());
				builder.Append(")");
			}

			builder.Append(": ");
			builder.Append(this.m_Value.HasValue ? this.m_Value.ToString() : "null");

			return builder.ToString();
		}

		/// <summary>
		/// Raises the event synchronously with a fresh args object per call, so the returned
		/// parameter is whatever the handlers left in it; isSecondary tells them which value is
		/// being formatted. Without subscribers null is passed on.
		/// </summary>
		object GetCurrentConverterParameter(bool isSecondary)
		{
			if (ConverterParameterRequested != null)
			{
				ConverterParameterRequestedEventArgs eventArgs = new ConverterParameterRequestedEventArgs(isSecondary);
				ConverterParameterRequested(this, eventArgs);

				return eventArgs.ConverterParameter;
			}

			return null;
		}
	}
}
