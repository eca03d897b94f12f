/*
 * Exposes axial force loads (input option, functional, environmental and load effect factor) to a
 * worksheet by pairing each sheet key with a model property through a Mapper bound to an ExcelIO.
 * The ExcelIO constructor defines every map, registers the unit system, runs io.Execute(), and
 * only then records the input option. The three numeric properties read their backing value
 * through XlAsFunctional and store written values through FromXlValue, which returns its argument
 * unchanged.
 */
using System;
using System.Linq.Expressions;

using MelroVel;
using STF101.Interop.Constants;
using STF101.Models;

namespace STF101.Interop
{
    public class ExcelAxialForceLoads : AxialForceLoads
    {
        private ForceInputOption _previousInputOption;

        public ExcelAxialForceLoads()
            : base()
        {
            // The ExcelIO constructor does not chain to this one, so only instances built without
            // an ExcelIO get this flag set to false.
            Model.ExecuteOperationOnErrorOccurred = false;
        }

        public ExcelAxialForceLoads(ExcelIO io)
        {
            this.Mapper = new Mapper(io);

            // Only the input option map is given ReadOnlyAddress; the three numeric maps use the
            // default.
            DefineMap(k => k.InputOption, x => x.InputOption, ReadOnlyAddress);
            DefineMap(k => k.Functional, x => x.Functional);
            DefineMap(k => k.Environmental, x => x.Environmental);
            DefineMap(k => k.LoadEffectFactor, x => x.LoadEffectFactor);

            Model.SetUnitSystemOnCompletionOfMapping(io);
            io.Execute();

            // Resolved after io.Execute() so the recorded option is the one present once mapping
            // has run.
            _previousInputOption = InputOption.Resolve();
        }

        public override System.Nullable<ForceInputOption> InputOption
        {
            get
            {
                return Utility.Conversion.Bridge.ToAxialForceInputOptionOrNull(XlAsString(base.InputOption));
            }
            set
            {
                // A null value passes a null string to TryToEnum; whenever conversion fails,
                // base.InputOption keeps its previous value.
                Enum result;
                if (Utility.Conversion.TryToEnum(value?.ToString(), out Type type, out result))
                    base.InputOption = (ForceInputOption)result;
            }
        }

        public override System.Nullable<double> Functional
        {
            get { return XlAsFunctional(_Functional); }
            set { _Functional = FromXlValue(value); }
        }

        public override System.Nullable<double> Environmental
        {
            get { return XlAsFunctional(_Environmental); }
            set { _Environmental = FromXlValue(value); }
        }

        public override System.Nullable<double> LoadEffectFactor
        {
            get { return XlAsFunctional(_LoadEffectFactor); }
            set { _LoadEffectFactor = FromXlValue(value); }
        }

        private System.Nullable<double> ToXlValue(System.Nullable<double> value)
        {
            return value;
        }

        private System.Nullable<double> FromXlValue(System.Nullable<double> value)
        {
            return value;
        }

        /// <summary>
        /// Takes the input option the sheet now shows and, when it changed, the units that go with it.
        /// </summary>
        public void OnForceTypeChange(double steelId, double steelOd, double eMod)
        {
            InputOption = ExcelEnum.LookupStringGetEnum<ForceInputOption>(Mapper.IO.Read(MAINSHEET.FORCEINPUTOPTION));
            if (InputOption.Resolve() == _previousInputOption) return;
            ReloadUnits();
            _previousInputOption = InputOption.Resolve();
        }

        public void ReloadUnits()
        {
            Model.SetUnitSystemOnCompletionOfMapping(Mapper.IO);
        }

        /// <summary>
        /// The input option is text, read as it stands.
        /// </summary>
        private const bool ReadOnlyAddress = true;

        private Map<T> DefineMap<T>(Func<Keys, string> key, Expression<Func<ExcelAxialForceLoads, T>> property, bool readOnly = false)
            => Mapper.Define(this, key(MapKeys), property, readOnly);

        private static readonly Keys MapKeys = new Keys();

        private sealed class Keys
        {
            public string InputOption => MAINSHEET.FORCEINPUTOPTION;
            public string Functional => MAINSHEET.FORCEFUNCTIONAL;
            public string Environmental => MAINSHEET.FORCEENVIRONMENTAL;
            public string LoadEffectFactor => MAINSHEET.LOADEFFECTFACTORFORCE;
        }

        private static class AxialMapperHolder
        {
            public static Mapper ForceMapper;
        }
    }
}
