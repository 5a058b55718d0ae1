using System;
using System.Reflection;
using System.Windows.Forms;
using CalvoNor.Net;

namespace Winpoly.Net.Tests
{
	/// <summary>What the Windows Forms tests share to drive the program's windows.</summary>
	static class Bedienung
	{
		/// <summary>A field of the object's class or of one of its base classes, public or not.</summary>
		internal static T Feld<T>(object objekt, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
			Type typ = objekt.GetType();
			while (typ.GetField(name, flags) == null)
			{
				typ = typ.BaseType;
			}
			return (T)typ.GetField(name, flags).GetValue(objekt);
		}

		internal static void Warten()
		{
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
			}
		}

		internal static void Eingeben(NumberInputTextBox box, double wert)
		{
			box.Value = wert;
			Warten();
		}
	}
}
