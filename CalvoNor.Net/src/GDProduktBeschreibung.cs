/*
 * Describes the GD product to the framework as one shared instance. The file extension doubles as
 * the product id, and the class creates GDProdukt objects, recognises GD data objects and .wpgd
 * files, and serializes to streams by delegating to GD.
 */
using System;
using System.IO;
using static CalvoNor.Net.AllgemeineTypen;

namespace CalvoNor.Net
{	
	internal sealed class GDProduktBeschreibung : IProduktbeschreibung, IProduktDatenObjektSerialisierer
	{		
		private static GDProduktBeschreibung m_Instance;

		public static IProduktbeschreibung Instance
		{
			get 
			{
				// Created on first access and reused afterwards.
				if (m_Instance == null)				
					m_Instance = new GDProduktBeschreibung();				
				return m_Instance;
			}
		}		

		public string DateiErweiterung
		{
			get { return "wpgd"; }
		}

		public string ProduktId
		{
			get { return DateiErweiterung; }
		}

		public string NameId
		{
			get 
			{
				return "Produkt.GD";
			}
		}

		public IProdukt ErzeugeProdukt()
		{
			return new GDProdukt();
		}		

		public Type DatenObjektTyp
		{
			get { return typeof(GD); }
		}

		public bool IstDatenObjektvonProdukt(object datenObjekt)
		{
			// Compares exact runtime types, so an object of a type derived from GD is not
			// accepted.
			if (this.DatenObjektTyp != datenObjekt.GetType())
			{			
				return false;
			}
			return true;
		}

		public bool IstDateiVonProdukt(string datei)
		{
			// Case-insensitive suffix test including the dot, e.g. "a.WPGD" matches but a name
			// ending in "wpgd" without a dot does not.
			if(!datei.EndsWith("." + this.DateiErweiterung,StringComparison.CurrentCultureIgnoreCase))
			{
				return false;
			}
			return true;
			
		}

		public IProduktDatenObjektSerialisierer Serialisierer
		{
			get { return this; }
		}

		/// <summary>
		/// This product has no product information sheet.
		/// </summary>
		public string HoleProduktInformationsDateiName(string languageId, ProduktKategorie? produktKategorie)
		{
			return null;
		}
				
		public void Serialize(Stream stream, IProduktDatenObjekt datenObjekt)
		{
			// The data object must be a GD; the cast throws for any other type.
			GD tauscher = (GD)datenObjekt;			
			GD.Serialize(tauscher, stream);
		}

		public IProduktDatenObjekt Deserialize(Stream stream)
		{
			return GD.Deserialize(stream);
		}
	}
}
