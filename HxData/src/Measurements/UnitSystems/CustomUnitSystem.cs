/*
 * Stores a user-chosen set of default measurement units and saves and loads it as XML through
 * XmlSerializer. The constructor fills imperial defaults, and the serializer keeps those for any
 * element a loaded file leaves out. Loading reads the file as text, rewrites some enum names to
 * current ones, deserializes from that string, and may then override IsMassFlowDefaultFlow
 * according to the mass flow text it found. The instance overloads call the generic static ones
 * and copy a loaded result onto the current object with UnitSystem.CopyTo. A static path shared by
 * all instances is filled on first use from the per-user application data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Measurements.UnitSystems
{
	[Serializable]
	public class CustomUnitSystem : UnitSystem
	{
		/// <summary>
		/// Shared by every instance. Empty means GetLocalFilePath has not computed it yet, and the
		/// FilePath setter writes this same field.
		/// </summary>
		private static string filePath = "";
		
		/// <summary>
		/// XmlSerializer creates objects through this parameterless constructor, so these values
		/// stay in place for any element a file does not hold. With IsMassFlowDefaultFlow false,
		/// DefaultFlow returns the volume flow unit.
		/// </summary>
		public CustomUnitSystem()
		{
			DefaultArea = AreaType.FootSqrd;
			DefaultBatchHeatLoad = EnergyType.BTU;
			DefaultDensity = DensityType.LB_FT3;
			DefaultEnergy = EnergyType.BTU;
			IsMassFlowDefaultFlow = false;
			DefaultFoulingResistance = HxResistanceType.H_FTF_BTU;
			DefaultHeatCoefficient = HeatCoefficientType.BTU_H_FTF;
			DefaultHeatUnit = HeatUnitType.BTU;
			DefaultLength = LengthType.Inch;
			DefaultMass = MassType.Pounds;
			DefaultMassFlow = MassFlowType.PoundsPerHour;
			DefaultPressureAbsolute = PressureType.PoundPerSquareInchAbsolute;
			DefaultPressureGauge = PressureType.PoundPerSquareInchGauge;
			DefaultPressureDrops = PressureType.PoundPerSquareInchAbsolute;
			DefaultPressures = PressureType.PoundPerSquareInchGauge;
			DefaultVelocity = VelocityType.FeetPerSec;
			DefaultShearStress = PressureType.PoundPerSquareInchAbsolute;
			DefaultSpecificHeat = SpecificHeatType.BT_LBF;
			DefaultTemperature = TemperatureType.Fahrenheit;
			DefaultThermalConductivity = ThermalConductivityType.B_HFF;
			DefaultTime = TimeType.Hour;
			DefaultVolume = VolumeType.Gallons;
			DefaultVolumeFlow = VolumeFlowType.GallonsPerMin;
			DefaultViscosity = ViscosityType.CPS;
		}

		protected virtual string FileName
		{
			get { return "CustomUnitSystem.xml"; }
		}

		public static string FilePath
		{
			get { return filePath; }
			set { filePath = value; }
		}
		
		public void Serialize()
		{
			this.Serialize(String.Empty);
		}

		/// <summary>
		/// A null or empty path writes nothing.
		/// </summary>
		public virtual void Serialize(string filePath)
		{
			if (!String.IsNullOrEmpty(filePath))
				Serialize<CustomUnitSystem>(this, filePath);
		}

		public static void Serialize<T>(T customUnitSystem, string filePath) where T : CustomUnitSystem
		{
			// File.Create replaces any existing file. The root element is named after T, and
			// CanDeserialize and Deserialize later check that name.
			using (Stream stream = File.Create(filePath))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				serializer.Serialize(stream, customUnitSystem);
			}
		}

		public bool CanDeserialize()
		{
			return this.CanDeserialize(String.Empty);
		}

		public virtual bool CanDeserialize(string filePath)
		{
			return CanDeserialize<CustomUnitSystem>(filePath);
		}

		public static bool CanDeserialize<T>(string filePath) where T : CustomUnitSystem
		{
			// A missing file returns false without opening anything. A file whose root element
			// does not match T also returns false.
			if (File.Exists(filePath))
			{
				using (Stream stream = File.OpenRead(filePath))
				using (XmlReader reader = System.Xml.XmlReader.Create(stream))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(T));
					return serializer.CanDeserialize(reader);
				}
			}
			
			return false;
		}

		public void Deserialize()
		{
			this.Deserialize(String.Empty);
		}

		/// <summary>
		/// If the file is missing or its root does not match, the static overload returns this same
		/// instance and the copy leaves every value as it was. Otherwise the loaded values
		/// overwrite this object's values.
		/// </summary>
		public virtual void Deserialize(string filePath)
		{
			CustomUnitSystem temp = Deserialize<CustomUnitSystem>(filePath, this);
			if (temp != null)
				UnitSystem.CopyTo(temp, this);
		}

		public static T Deserialize<T>(string filePath) where T : CustomUnitSystem
		{
			// default(T) is null, so a missing file or a root that does not match gives null.
			return Deserialize<T>(filePath, default(T));
		}
		
		public static T Deserialize<T>(string filePath, T defaultInstance) where T : CustomUnitSystem
		{
			if (File.Exists(filePath))
			{
				//Hack for DefaultMassFlow as a Enum -- if flow not found set is default flow to false
				string fileContents = File.ReadAllText(filePath);
				
				//Convert old serialized types
				bool legacyVolumeFlow = fileContents.Contains("<DefaultMassFlow>GallonsPerMin</DefaultMassFlow>");
				// GallonsPerMin in DefaultMassFlow is replaced with PoundsPerHour before parsing,
				// and legacyVolumeFlow records that it was there.
				if (fileContents.Contains("<DefaultMassFlow>GallonsPerMin</DefaultMassFlow>"))
                    fileContents = fileContents.Replace("<DefaultMassFlow>GallonsPerMin</DefaultMassFlow>", "<DefaultMassFlow>PoundsPerHour</DefaultMassFlow>");

                if (fileContents.Contains("<DefaultViscosity>PASec</DefaultViscosity>"))
					fileContents = fileContents.Replace("<DefaultViscosity>PASec</DefaultViscosity>", "<DefaultViscosity>CPS</DefaultViscosity>");

				if (fileContents.Contains("<DefaultSpecificHeat>BTUperlbPerDegF</DefaultSpecificHeat>"))
					fileContents = fileContents.Replace("<DefaultSpecificHeat>BTUperlbPerDegF</DefaultSpecificHeat>", "<DefaultSpecificHeat>BT_LBF</DefaultSpecificHeat>");

				// Runs after the rewrites, so an old GallonsPerMin is recognised through legacyVolumeFlow.
				bool? isMassFlowDefaultFlow = null;

				const string valueTag = "<DefaultMassFlow>";
				const string closingTag = "</DefaultMassFlow>";

				if (fileContents.Contains(closingTag))
				{
					// Only the first DefaultMassFlow element is read. For
					// <DefaultMassFlow>PoundsPerHour</DefaultMassFlow>, start points just past the
					// opening tag and the length runs up to the closing tag, which gives
					// PoundsPerHour.
					var start = fileContents.IndexOf(valueTag) + valueTag.Length;
					var value = fileContents.Substring(start, fileContents.IndexOf(closingTag) - start);

					var names = Enum.GetNames(typeof(MassFlowType));

					// There are three outcomes. A legacy value or a name that MassFlowType lacks
					// forces false. A known name with no stored flag forces true. A known name
					// with a stored flag leaves null, so the value stored in the file is kept.
					if (legacyVolumeFlow || !names.Contains(value))
						isMassFlowDefaultFlow = false;
					else if (!fileContents.Contains("<IsMassFlowDefaultFlow>"))
						isMassFlowDefaultFlow = true;
				}
				
				T retVal;
				
				using (XmlReader reader = System.Xml.XmlReader.Create(new StringReader(fileContents)))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(T));
						
					// The serializer checks that the root element matches T. A root that does not
					// match falls back to defaultInstance instead of throwing.
					if (serializer.CanDeserialize(reader))
						retVal = (T)serializer.Deserialize(reader);
					else
						retVal = defaultInstance;
				}

				// When the file text holds no usable mass flow unit, the flag is set to false in
				// place of the IsMassFlowDefaultFlow value stored in the file; a file that stores
				// no flag takes it from its mass flow unit.
				if (isMassFlowDefaultFlow != null && retVal != null)
				{
					retVal.IsMassFlowDefaultFlow = isMassFlowDefaultFlow.Value;
				}
				
				return retVal;
			}

			return defaultInstance;
		}

		public static string GetLocalFilePath()
		{
			// Computed once per process unless FilePath was already set to a non-empty value. The
			// result is the parent folder of the Windows Forms per-user local data path, and that
			// folder is created if it does not exist.
			if (filePath.Length == 0)
			{
				string localFilePath = System.Windows.Forms.Application.LocalUserAppDataPath;

				if (!Directory.Exists(Path.GetDirectoryName(localFilePath)))
					Directory.CreateDirectory(Path.GetDirectoryName(localFilePath));

				filePath = Path.GetDirectoryName(localFilePath);
			}

			return filePath;
		}
	}
}
