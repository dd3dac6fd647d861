// Stand-in for the multi-component fluid server: the component and package names of its own data
// (Data/fluids.xml), and a mixture's properties computed from its components: ideal-solution
// liquid, ideal-gas vapour, Wilson K-values for the bubble and dew points and the two-phase flash,
// pseudo-critical point by Kay's rule. Temperatures in degrees Celsius, pressures in kPa(a).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using Fluids;
using HxRemoting.Input;

namespace HxServices
{
    [ServiceContract(Name = "IMultiCompFluid", Namespace = "http://tempuri.org/")]
    public interface IMultiCompFluidServer
    {
        [OperationContract]
        string[] GetFluidNames();

        [OperationContract]
        string[] GetPackageNames();

        [OperationContract]
        MultiComponentResultRaw CreateRawFluid(MultiComponent multiComponent);
    }

    [StandIn(typeof(IMultiCompFluidServer), "MultiCompFluid.svc")]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MultiCompFluidService : IMultiCompFluidServer
    {
        private const double Kelvin = 273.15, GasConstant = 8.314462618;
        private const int Points = 11;
        // The lowest and highest temperatures must stand this far from the bubble and dew points.
        private const double Margin = 5d;

        private sealed class Pure
        {
            public string Name;
            public double MW, Tc, Pc, Omega, RhoL, CpL, CpV, MuL, MuV, KL, KV, Sigma, Hvap;
        }

        private readonly Dictionary<string, Pure> components = new Dictionary<string, Pure>(StringComparer.OrdinalIgnoreCase);
        private readonly string[] packages;

        public MultiCompFluidService(string dataFolder)
        {
            XElement data = XElement.Load(Path.Combine(dataFolder, "fluids.xml"));
            packages = data.Elements("Package").Select(p => (string)p.Attribute("Name")).ToArray();
            foreach (XElement c in data.Elements("Component"))
            {
                Func<string, double> v = name => (double)c.Attribute(name);
                Pure pure = new Pure { Name = (string)c.Attribute("Name"), MW = v("MW"), Tc = v("Tc"), Pc = v("Pc"), Omega = v("Omega"),
                    RhoL = v("LiquidDensity"), CpL = v("LiquidCp"), CpV = v("VaporCp"), MuL = v("LiquidViscosity"), MuV = v("VaporViscosity"),
                    KL = v("LiquidConductivity"), KV = v("VaporConductivity"), Sigma = v("SurfaceTension"), Hvap = v("HeatOfVaporization") };
                components[pure.Name] = pure;
            }
        }

        public string[] GetFluidNames()
        {
            return components.Keys.ToArray();
        }

        public string[] GetPackageNames()
        {
            return packages;
        }

        public MultiComponentResultRaw CreateRawFluid(MultiComponent multiComponent)
        {
            MultiComponentResultRaw result = new MultiComponentResultRaw
            {
                Components = new List<ComponentResult>(),
                LiquidProperties = new List<RawProperty>(),
                BulkProperties = new List<BulkRawProperty>(),
                VaporProperties = new List<RawProperty>()
            };
            List<Component> given = multiComponent.Components ?? new List<Component>();
            if (given.Count == 0 || given.Any(c => c.FluidName == null || !components.ContainsKey(c.FluidName) || c.Composition < 0)
                || !packages.Contains(multiComponent.PackageNameLiq) || !packages.Contains(multiComponent.PackageNameVap)
                || given.Sum(c => c.Composition) <= 0 || multiComponent.OperPressure <= 0 || multiComponent.MinTemp >= multiComponent.MaxTemp)
            {
                result.ErrorNumber = MultiComponentResultRaw.UnKnownError;
                return result;
            }

            Pure[] pure = given.Select(c => components[c.FluidName]).ToArray();
            // Mole fractions, from mole or mass fractions as given.
            double[] z = given.Select((c, i) => multiComponent.IsMolar ? (double)c.Composition : c.Composition / pure[i].MW).ToArray();
            Normalize(z);
            double mw = Mw(pure, z);
            double p = multiComponent.OperPressure;

            result.NumComponent = pure.Length;
            result.MolecularWeight = mw;
            result.CriticalTemperature = Sum(pure, z, c => c.Tc);
            result.CriticalPressure = Sum(pure, z, c => c.Pc);
            // kJ/kmol (J/kg times kg/kmol, over 1000): the program divides it by the molecular weight.
            result.EnthaplyVaporization = Sum(pure, z, c => c.Hvap * c.MW) / 1000d;
            result.MinVaporQuality = 0d;
            result.MaxVaporQuality = 1d;
            result.MinLiqTemp = multiComponent.MinTemp;
            result.MaxVapTemp = multiComponent.MaxTemp;
            for (int i = 0; i < pure.Length; i++)
                result.Components.Add(new ComponentResult { FluidName = pure[i].Name, Composition = given[i].Composition, MolecularWeight = pure[i].MW });

            if (p >= result.CriticalPressure)
            {
                result.ErrorNumber = MultiComponentResultRaw.CritPressureFailure;
                return result;
            }
            double bubble = Solve(t => Sum(pure, z, (c, i) => K(c, t, p)) - 1d) - Kelvin;
            double dew = Solve(t => 1d - Sum(pure, z, (c, i) => 1d / K(c, t, p))) - Kelvin;
            result.BubTemp = bubble;
            result.DewTemp = dew;
            if (dew + Kelvin >= result.CriticalTemperature)
                result.ErrorNumber = MultiComponentResultRaw.CritTemperatureFailure;
            else if (multiComponent.IsSinglePhase && !(multiComponent.MaxTemp < bubble || multiComponent.MinTemp > dew))
                result.ErrorNumber = MultiComponentResultRaw.InvalidSinglePhaseRange;
            else if (!multiComponent.IsSinglePhase && multiComponent.MinTemp > bubble - Margin)
                result.ErrorNumber = MultiComponentResultRaw.MinTempGreaterBubTemp;
            else if (!multiComponent.IsSinglePhase && multiComponent.MaxTemp < dew + Margin)
                result.ErrorNumber = MultiComponentResultRaw.MaxTempLessDewTemp;
            if (result.ErrorNumber != MultiComponentResultRaw.NoError)
                return result;

            double[] saturation = pure.Select(c => Solve(t => K(c, t, p) - 1d) - Kelvin).ToArray();
            double liquidTop = Math.Min(bubble, multiComponent.MaxTemp), vaporBottom = Math.Max(dew, multiComponent.MinTemp);
            if (multiComponent.MinTemp < liquidTop)
                foreach (double t in Steps(multiComponent.MinTemp, liquidTop))
                    result.LiquidProperties.Add(Liquid(pure, z, t));
            if (vaporBottom < multiComponent.MaxTemp)
                foreach (double t in Steps(vaporBottom, multiComponent.MaxTemp))
                    result.VaporProperties.Add(Vapor(pure, z, saturation, t, p));
            if (!multiComponent.IsSinglePhase)
                foreach (double t in Steps(bubble, dew))
                    result.BulkProperties.Add(TwoPhase(pure, z, saturation, t, p));
            return result;
        }

        // Wilson's K-value of a component at tKelvin and p kPa(a).
        private static double K(Pure c, double tKelvin, double p)
        {
            return c.Pc / p * Math.Exp(5.373 * (1d + c.Omega) * (1d - c.Tc / tKelvin));
        }

        // The temperature (K) where f, rising with temperature, crosses zero.
        private static double Solve(Func<double, double> f)
        {
            double low = 1d, high = 5000d;
            for (int i = 0; i < 200 && high - low > 1e-9; i++)
            {
                double mid = 0.5 * (low + high);
                if (f(mid) > 0d) high = mid; else low = mid;
            }
            return 0.5 * (low + high);
        }

        private BulkRawProperty TwoPhase(Pure[] pure, double[] z, double[] saturation, double t, double p)
        {
            double tk = t + Kelvin;
            double[] k = pure.Select(c => K(c, tk, p)).ToArray();
            // Rachford-Rice: the vapour mole fraction beta, then the phase compositions.
            double beta = Math.Max(0d, Math.Min(1d, SolveUnit(b => -Sum(pure, z, (c, i) => (k[i] - 1d) / (1d + b * (k[i] - 1d))))));
            double[] x = z.Select((zi, i) => zi / (1d + beta * (k[i] - 1d))).ToArray();
            Normalize(x);
            double[] y = x.Select((xi, i) => xi * k[i]).ToArray();
            Normalize(y);
            RawProperty liquid = Liquid(pure, x, t), vapor = Vapor(pure, y, saturation, t, p);
            double q = beta * Mw(pure, y) / Mw(pure, z);
            BulkRawProperty bulk = new BulkRawProperty
            {
                Temperature = t,
                VaporQuality = beta,
                MassVaporQuality = q,
                Enthalpy = (1d - q) * liquid.Enthalpy + q * vapor.Enthalpy,
                Density = 1d / ((1d - q) / liquid.Density + q / vapor.Density),
                SpecificHeat = (1d - q) * liquid.SpecificHeat + q * vapor.SpecificHeat,
                Viscosity = (1d - q) * liquid.Viscosity + q * vapor.Viscosity,
                ThermalConductivity = (1d - q) * liquid.ThermalConductivity + q * vapor.ThermalConductivity,
                SurfaceTension = liquid.SurfaceTension,
                MixLiqEnthalpy = liquid.Enthalpy, MixLiqDensity = liquid.Density, MixLiqViscosity = liquid.Viscosity,
                MixLiqThermalConductivity = liquid.ThermalConductivity, MixLiqSpecificHeat = liquid.SpecificHeat,
                MixVapEnthalpy = vapor.Enthalpy, MixVapDensity = vapor.Density, MixVapViscosity = vapor.Viscosity,
                MixVapThermalConductivity = vapor.ThermalConductivity, MixVapSpecificHeat = vapor.SpecificHeat,
                ComponentComposition = pure.Select((c, i) => new ComponentComposition { ComponentName = c.Name, LiquidComposition = x[i], VaporComposition = y[i] }).ToList()
            };
            return bulk;
        }

        // Ideal liquid solution; enthalpy from 0 kJ/kg at 0 degrees Celsius (the tables give kJ/kg and kJ/(kg K),
        // the critical temperature kelvin, as the program's raw-table fluid, MultiCompFluidRaw, reads them).
        private static RawProperty Liquid(Pure[] pure, double[] x, double t)
        {
            double[] w = MassFractions(pure, x);
            return new RawProperty
            {
                Temperature = t,
                VaporQuality = 0d,
                Density = 1d / Sum(pure, w, c => 1d / c.RhoL),
                SpecificHeat = Sum(pure, w, c => c.CpL) / 1000d,
                Viscosity = Math.Exp(Sum(pure, x, c => Math.Log(c.MuL))),
                ThermalConductivity = Sum(pure, w, c => c.KL),
                SurfaceTension = Sum(pure, x, c => c.Sigma),
                Enthalpy = Sum(pure, w, c => c.CpL * t) / 1000d
            };
        }

        // Ideal gas; each component's enthalpy goes through its own saturation point.
        private static RawProperty Vapor(Pure[] pure, double[] y, double[] saturation, double t, double p)
        {
            double[] w = MassFractions(pure, y);
            return new RawProperty
            {
                Temperature = t,
                VaporQuality = 1d,
                Density = p * Mw(pure, y) / (GasConstant * (t + Kelvin)),
                SpecificHeat = Sum(pure, w, c => c.CpV) / 1000d,
                Viscosity = Sum(pure, y, c => c.MuV),
                ThermalConductivity = Sum(pure, w, c => c.KV),
                SurfaceTension = 0d,
                Enthalpy = Sum(pure, w, (c, i) => c.CpL * saturation[i] + c.Hvap + c.CpV * (t - saturation[i])) / 1000d
            };
        }

        private static double SolveUnit(Func<double, double> f)
        {
            double low = 0d, high = 1d;
            for (int i = 0; i < 100; i++)
            {
                double mid = 0.5 * (low + high);
                if (f(mid) > 0d) high = mid; else low = mid;
            }
            return 0.5 * (low + high);
        }

        private static IEnumerable<double> Steps(double from, double to)
        {
            for (int i = 0; i < Points; i++)
                yield return from + (to - from) * i / (Points - 1);
        }

        private static double Sum(Pure[] pure, double[] f, Func<Pure, double> value)
        {
            return Sum(pure, f, (c, i) => value(c));
        }

        private static double Sum(Pure[] pure, double[] f, Func<Pure, int, double> value)
        {
            double sum = 0d;
            for (int i = 0; i < pure.Length; i++)
                sum += f[i] * value(pure[i], i);
            return sum;
        }

        private static double Mw(Pure[] pure, double[] x)
        {
            return Sum(pure, x, c => c.MW);
        }

        private static double[] MassFractions(Pure[] pure, double[] x)
        {
            double[] w = x.Select((xi, i) => xi * pure[i].MW).ToArray();
            Normalize(w);
            return w;
        }

        private static void Normalize(double[] f)
        {
            double sum = f.Sum();
            for (int i = 0; i < f.Length; i++)
                f[i] /= sum;
        }
    }
}
