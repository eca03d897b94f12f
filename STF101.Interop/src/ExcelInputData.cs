/*
 * Binds pipeline design input to worksheet cells. The private constructor, reached only through
 * Get, builds a Mapper over an ExcelIO and pairs sheet keys with model properties in groups: steel
 * geometry, steel material, liner, water depth and elevation, and buckle arrestor. The material
 * class and strength maps carry validation rules whose limits are taken from the sheet when the
 * rules run. Most properties read their backing value through XlAsFunctional and store written
 * values as given. The protected underscore overrides redirect to base members such as SteelSMYS
 * or LinerSMYS, and enum input options are read back as the base holds them.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;

using Excel = Microsoft.Office.Interop.Excel;
using MelroVel;
using STF101.Interop.Constants;
using STF101.Models;
using STF101.Models.Standard;
using STF101.UI;

namespace STF101.Interop
{
    using ExcelSupplementaryRequirementU = System.Nullable<System.Boolean>;
    using ExcelLinerEnabled = System.Nullable<System.Boolean>;
    using ExcelArrestorEnabled = System.Nullable<System.Boolean>;

    /// <summary>
    /// Hides the type from COM clients even when the assembly is COM-visible.
    /// </summary>
    [ComVisible(false)]
    public class ExcelInputData : InputData
    {
        private ExcelInputData(ExcelIO io)
            : base()
        {
            this.Mapper = new Mapper(io);

            DefineMap(k => k.SteelDiameter, x => x.SteelDiameter);
            DefineMap(k => k.SteelDiameterInputOption, x => x.SteelDiameterInputOption);
            DefineMap(k => k.SteelWallThicknessNominal, x => x.SteelWallThicknessNominal);
            DefineMap(k => k.SteelWallThicknessFabricationTolerance, x => x.SteelWallThicknessFabricationTolerance);
            DefineMap(k => k.ErosionAllowance, x => x.ErosionAllowance);
            DefineMap(k => k.SteelWallThicknessFabricationToleranceInputOption, x => x.SteelWallThicknessFabricationToleranceInputOption);
            DefineMap(k => k.SteelWallThicknessCorrosionAllowance, x => x.SteelWallThicknessCorrosionAllowance);
            DefineMap(k => k.OutOfRoundness, x => x.OutOfRoundness);
            DefineMap(k => k.GirthWeldFactor, x => x.GirthWeldFactor);

            // The limit is 0.9 times the other strength as the sheet holds it when the rule runs, or
            // NaN when no steel material class is set; for example, SMYS 450 gives 405 and SMTS 535
            // gives 481.5.
            double strengthLimit(string strength) => _MaterialClass == null ? Double.NaN : 0.9 * Cell(strength).Resolve();
            // Accepts a missing class or MaterialClass.List; every other class fails validation.
            DefineMap(k => k.MaterialClass, x => x._MaterialClass).WithValueValidation(v => v == null || v == MaterialClass.List);
            // When strengthLimit is NaN every comparison with it is false, so this check and the SMTS
            // check below both fail for every value. SMYS must be at most 0.9 times SMTS.
            DefineMap(k => k.SMYS, x => x._SMYS).WithValueValidation(v => v <= strengthLimit(MAINSHEET.SMTS));
            // SMTS must be at least the limit; with SMYS 450 the limit is 405, so an SMTS of 535
            // passes.
            DefineMap(k => k.SMTS, x => x._SMTS).WithValueValidation(v => strengthLimit(MAINSHEET.SMYS) <= v);
            DefineMap(k => k.Temperature, x => x._Temperature);
            DefineMap(k => k.YieldStressTemperatureDerating, x => x._YieldStressTemperatureDerating);
            DefineMap(k => k.TensileStrengthTemperatureDerating, x => x._TensileStrengthTemperatureDerating);
            DefineMap(k => k.Emodulus, x => x.Emodulus);
            DefineMap(k => k.PoissonsRatio, x => x.PoissonsRatio);
            DefineMap(k => k.MaxYieldToTensileRatio, x => x._MaxYieldToTensileRatio);
            DefineMap(k => k.ManufacturingProcess, x => x.ManuProcess);
            DefineMap(k => k.FabricationFactor, x => x.FabricationFactor);
            DefineMap(k => k.MaterialHasLuderPlateau, x => x.MaterialHasLuderPlateau);
            DefineMap(k => k.SupplementaryRequirementU, x => x.SupplementaryRequirementU);

            DefineMap(k => k.LinerWallThicknessNominal, x => x.LinerWallThicknessNominal);
            DefineMap(k => k.LinerEnabled, x => x.LinerEnabled);
            DefineMap(k => k.LinerType, x => x.LinerType);

            // Same rule as the steel limit, built from the liner material class and liner strengths.
            double linerStrengthLimit(string strength) => _LinerMaterialClass == null ? Double.NaN : 0.9 * Cell(strength).Resolve();
            DefineMap(k => k.LinerMaterialClass, x => x._LinerMaterialClass).WithValueValidation(v => v == null || v == MaterialClass.List);
            DefineMap(k => k.LinerSMYS, x => x._LinerSMYS).WithValueValidation(v => v <= linerStrengthLimit(MAINSHEET.LINERSMTS));
            DefineMap(k => k.LinerSMTS, x => x._LinerSMTS).WithValueValidation(v => linerStrengthLimit(MAINSHEET.LINERSMYS) <= v);
            DefineMap(k => k.LinerYieldStressTemperatureDerating, x => x._LinerYieldStressTemperatureDerating);
            DefineMap(k => k.LinerTensileStrengthTemperatureDerating, x => x._LinerTensileStrengthTemperatureDerating);
            DefineMap(k => k.IncidentalToDesignPressureRatio, x => x.IncidentalToDesignPressureRatio);

            DefineMap(k => k.WaterDepth, k => k.WaterDepth);
            DefineMap(k => k.WaterDensityExternal, k => k.WaterDensityExternal);
            DefineMap(k => k.MinElevation, k => k.MinElevation);
            DefineMap(k => k.MaxElevation, k => k.MaxElevation);

            DefineMap(k => k.NominalDiameterArrestor, k => k.NominalDiameterArrestor);
            DefineMap(k => k.NominalLengthArrestor, k => k.NominalLengthArrestor);
            DefineMap(k => k.NominalThicknessArrestor, k => k.NominalThicknessArrestor);
            DefineMap(k => k.SMYSArrestor, k => k.SMYSArrestor);
            DefineMap(k => k.ArrestorEnabled, k => k.ArrestorEnabled);
            DefineMap(k => k.ArrestorDiameterInputOption, k => k.ArrestorDiameterInputOption);

            // Runs after every map is defined. Unlike the axial loads constructor, this one does
            // not call io.Execute().
            Model.SetUnitSystemOnCompletionOfMapping(io);
        }

        /// <summary>
        /// The constructor is private, so this is the only way to get an instance; each call builds
        /// a new Mapper over the given io.
        /// </summary>
        public static ExcelInputData Get(ExcelIO io)
        {
            return new ExcelInputData(io);
        }

        public override System.Nullable<double> SteelDiameter
        {
            get { return XlAsFunctional(_SteelDiameter); }
            set { _SteelDiameter = value; }
        }

        /// <summary>
        /// The getter and setter pass through to the base, so a null value reads as null.
        /// </summary>
        public override System.Nullable<DiameterType> SteelDiameterInputOption
        {
            get { return base.SteelDiameterInputOption; }
            set { base.SteelDiameterInputOption = value; }
        }

        public override System.Nullable<double> SteelWallThicknessNominal
        {
            get { return XlAsFunctional(_SteelWallThicknessNominal); }
            set { _SteelWallThicknessNominal = value; }
        }

        public override System.Nullable<double> SteelWallThicknessFabricationTolerance
        {
            get { return XlAsFunctional(_SteelWallThicknessFabricationTolerance); }
            set { _SteelWallThicknessFabricationTolerance = value; }
        }

        public override System.Nullable<double> ErosionAllowance
        {
            get { return XlAsFunctional(_ErosionAllowance); }
            set { _ErosionAllowance = value; }
        }

        public override System.Nullable<ToleranceType> SteelWallThicknessFabricationToleranceInputOption
        {
            get { return base.SteelWallThicknessFabricationToleranceInputOption; }
            set { base.SteelWallThicknessFabricationToleranceInputOption = value; }
        }

        public override System.Nullable<double> SteelWallThicknessCorrosionAllowance
        {
            get { return XlAsFunctional(_SteelWallThicknessCorrosionAllowance); }
            set { _SteelWallThicknessCorrosionAllowance = value; }
        }

        public override System.Nullable<double> OutOfRoundness
        {
            get { return XlAsFunctional(_OutOfRoundness); }
            set { _OutOfRoundness = value; }
        }

        public override System.Nullable<double> GirthWeldFactor
        {
            get { return XlAsFunctional(_GirthWeldFactor); }
            set { _GirthWeldFactor = value; }
        }

        /// <summary>
        /// Reads SteelMaterialClass as text and parses it. Returns null when parsing fails or
        /// yields an enum other than MaterialClass. The setter writes the enum name, or an empty
        /// string for null, so SteelMaterialClass always holds text.
        /// </summary>
        protected override System.Nullable<MaterialClass> _MaterialClass
        {
            get
            {
                Enum result;
                bool success = Utility.Conversion.TryToEnum(XlAsString(SteelMaterialClass), out Type type, out result);
                if (!success) return default(MaterialClass?);
                return type == typeof(MaterialClass) ? (MaterialClass)result : default(MaterialClass?);
            }
            set { SteelMaterialClass = value == null ? "" : value.ToString(); }
        }

        /// <summary>
        /// The maps bind to these underscore properties, so sheet values for SMYS, SMTS,
        /// temperature, the two deratings and the yield-to-tensile ratio land in the Steel-prefixed
        /// base members.
        /// </summary>
        protected override System.Nullable<double> _SMYS
        {
            get { return XlAsFunctional(SteelSMYS); }
            set { SteelSMYS = value; }
        }

        protected override System.Nullable<double> _SMTS
        {
            get { return XlAsFunctional(SteelSMTS); }
            set { SteelSMTS = value; }
        }

        protected override System.Nullable<double> _Temperature
        {
            get { return XlAsFunctional(SteelTemperature); }
            set { SteelTemperature = value; }
        }

        protected override System.Nullable<double> _YieldStressTemperatureDerating
        {
            get { return XlAsFunctional(SteelYieldStressTemperatureDerating); }
            set { SteelYieldStressTemperatureDerating = value; }
        }

        protected override System.Nullable<double> _TensileStrengthTemperatureDerating
        {
            get { return XlAsFunctional(SteelTensileStrengthTemperatureDerating); }
            set { SteelTensileStrengthTemperatureDerating = value; }
        }

        public override System.Nullable<double> Emodulus
        {
            get { return XlAsFunctional(SteelEmodulus); }
            set { SteelEmodulus = value; }
        }

        public override System.Nullable<double> PoissonsRatio
        {
            get { return XlAsFunctional(SteelPoissonsRatio); }
            set { SteelPoissonsRatio = value; }
        }

        protected override System.Nullable<double> _MaxYieldToTensileRatio
        {
            get { return XlAsFunctional(SteelMaxYieldToTensileRatio); }
            set { SteelMaxYieldToTensileRatio = value; }
        }

        /// <summary>
        /// This is a new property, not an override. It is mapped under the ManufacturingProcess key
        /// and stored in SteelManuProcess.
        /// </summary>
        public System.Nullable<ManufacturingProcess> ManuProcess
        { 
            get { return XlAsFunctional(SteelManuProcess); }
            set { SteelManuProcess = value; }
        }

        /// <summary>
        /// Reads and writes ConditionalSteelFabricationFactor rather than a field named after the
        /// property.
        /// </summary>
        public override System.Nullable<double> FabricationFactor
        {
            get { return XlAsFunctional(ConditionalSteelFabricationFactor); }
            set { ConditionalSteelFabricationFactor = value; }
        }

        public override System.Nullable<bool> MaterialHasLuderPlateau 
        { 
            get { return XlAsFunctional(SteelMaterialHasLuderPlateau); }
            set { SteelMaterialHasLuderPlateau = value; }
        }

        public override ExcelSupplementaryRequirementU SupplementaryRequirementU
        {
            get { return XlAsFunctional(SteelSupplementaryRequirementU); }
            set { SteelSupplementaryRequirementU = value; }
        }

        public override System.Nullable<double> LinerWallThicknessNominal 
        { 
            get { return XlAsFunctional(_LinerWallThicknessNominal); }
            set { _LinerWallThicknessNominal = value; }
        }

        public override ExcelLinerEnabled LinerEnabled
        {
            get { return XlAsFunctional(_LinerEnabled); }
            set { _LinerEnabled = value; }
        }

        /// <summary>
        /// Passes through to the base as SteelDiameterInputOption does, so a null base LinerType
        /// reads as null.
        /// </summary>
        public override System.Nullable<LinerType> LinerType
        {
            get { return base.LinerType; }
            set { base.LinerType = value; }
        }

        /// <summary>
        /// Mirrors _MaterialClass for the liner: it parses LinerMaterialClass text and stores the
        /// enum name or an empty string.
        /// </summary>
        protected override System.Nullable<MaterialClass> _LinerMaterialClass
        {
            get
            {
                Enum result;
                bool success = Utility.Conversion.TryToEnum(XlAsString(LinerMaterialClass), out Type type, out result);
                if (!success) return default(MaterialClass?);
                return type == typeof(MaterialClass) ? (MaterialClass)result : default(MaterialClass?);
            }
            set { LinerMaterialClass = value == null ? "" : value.ToString(); }
        }

        /// <summary>
        /// Liner strength and derating underscore properties redirect to the Liner-prefixed base
        /// members, as the steel ones do.
        /// </summary>
        protected override System.Nullable<double> _LinerSMYS
        {
            get { return XlAsFunctional(LinerSMYS); }
            set { LinerSMYS = value; }
        }

        protected override System.Nullable<double> _LinerSMTS
        {
            get { return XlAsFunctional(LinerSMTS); }
            set { LinerSMTS = value; }
        }

        protected override System.Nullable<double> _LinerYieldStressTemperatureDerating
        {
            get { return XlAsFunctional(LinerYieldStressTemperatureDerating); }
            set { LinerYieldStressTemperatureDerating = value; }
        }

        protected override System.Nullable<double> _LinerTensileStrengthTemperatureDerating
        {
            get { return XlAsFunctional(LinerTensileStrengthTemperatureDerating); }
            set { LinerTensileStrengthTemperatureDerating = value; }
        }

        public override System.Nullable<double> IncidentalToDesignPressureRatio
        {
            get { return XlAsFunctional(_IncidentalToDesignPressureRatio); }
            set { _IncidentalToDesignPressureRatio = value; }
        }

        /// <summary>
        /// The water, elevation and arrestor properties follow the plain pattern: read through
        /// XlAsFunctional, store as given.
        /// </summary>
        public override System.Nullable<double> WaterDepth
        {
            get { return XlAsFunctional(_WaterDepth); }
            set { _WaterDepth = value; }
        }

        public override System.Nullable<double> WaterDensityExternal
        {
            get { return XlAsFunctional(_WaterDensityExternal); }
            set { _WaterDensityExternal = value; }
        }

        public override System.Nullable<double> MinElevation
        {
            get { return XlAsFunctional(_MinElevation); }
            set { _MinElevation = value; }
        }

        public override System.Nullable<double> MaxElevation
        {
            get { return XlAsFunctional(_MaxElevation); }
            set { _MaxElevation = value; }
        }

        public override System.Nullable<double> NominalDiameterArrestor
        {
            get { return XlAsFunctional(_NominalDiameterArrestor); }
            set { _NominalDiameterArrestor = value; }
        }

        public override System.Nullable<double> NominalLengthArrestor
        {
            get { return XlAsFunctional(_NominalLengthArrestor); }
            set { _NominalLengthArrestor = value; }
        }

        public override System.Nullable<double> NominalThicknessArrestor
        {
            get { return XlAsFunctional(_NominalThicknessArrestor); }
            set { _NominalThicknessArrestor = value; }
        }

        public override System.Nullable<double> SMYSArrestor
        {
            // The backing member is _SmysArrestor, whose casing differs from the property name.
            get { return XlAsFunctional(_SmysArrestor); }
            set { _SmysArrestor = value; }
        }

        public override ExcelArrestorEnabled ArrestorEnabled
        {
            get { return XlAsFunctional(_ArrestorEnabled); }
            set { _ArrestorEnabled = value; }
        }

        /// <summary>
        /// Passes through to the base as well, so a null base value reads as null.
        /// </summary>
        public override System.Nullable<DiameterType> ArrestorDiameterInputOption
        {
            get { return base.ArrestorDiameterInputOption; }
            set { base.ArrestorDiameterInputOption = value; }
        }

        internal virtual void OnWorkbookConnect()
        {
            var io = Mapper.IO;
            foreach (var name in new[] { MAINSHEET.SMYS, MAINSHEET.SMTS })
                io.AddChangeHandler(name, OnMaterialClassToCustom);
            foreach (var name in new[] { MAINSHEET.LINERSMYS, MAINSHEET.LINERSMTS })
                io.AddChangeHandler(name, OnLinerMaterialClassToCustom);
            io.AddChangeHandler(MAINSHEET.MATERIALCLASS, OnMaterialClassChange);
            io.AddChangeHandler(MAINSHEET.LINERMATERIALCLASS, OnLinerMaterialClassChange);
            io.AddChangeHandler(MAINSHEET.TEMPERATURE, OnTemperatureChange);
            foreach (var name in new[] { MAINSHEET.YIELDSTRESSTEMPERATUREDERATING, MAINSHEET.TENSILESTRENGTHTEMPERATUREDERATING })
                io.AddChangeHandler(name, OnFuFyTempChange);
            io.AddChangeHandler(MAINSHEET.MANUFACTURINGPROCESS, OnManuProcessChange);
            io.AddChangeHandler(MAINSHEET.FABRICATIONFACTOR, OnFabrFactorChange);
            io.AddChangeHandler(MAINSHEET.MOMENTINPUTOPTION, OnMomentTypeChange);
            io.AddChangeHandler(MAINSHEET.FORCEINPUTOPTION, OnForceTypeChange);
            io.AddChangeHandler(MAINSHEET.STRAININPUTOPTION, OnStrainTypeChange);
        }

        /// <summary>
        /// Derives the sheet's dependent inputs again from their sources: deratings from the
        /// temperature, the fabrication factor from the manufacturing process.
        /// </summary>
        public void Reset()
        {
            OnTemperatureChange();
            OnManuProcessChange();
        }

        /// <summary>
        /// Each change handler takes an optional Excel range defaulting to null, so it can be
        /// called without a target cell.
        /// </summary>
        public virtual void OnMaterialClassToCustom(Excel.Range target = null)
        {
            Write(MAINSHEET.MATERIALCLASS, MaterialClass.Custom.ToString());
        }

        public virtual void OnLinerMaterialClassToCustom(Excel.Range target = null)
        {
            Write(MAINSHEET.LINERMATERIALCLASS, MaterialClass.Custom.ToString());
        }

        public virtual void OnMaterialClassChange(Excel.Range target = null)
        {
            OnTemperatureChange(target);
        }

        public virtual void OnLinerMaterialClassChange(Excel.Range target = null)
        {
            OnTemperatureChange(target);
        }

        /// <summary>
        /// A material from the list takes the standard's C-Mn derating at the sheet's temperature;
        /// a custom material keeps the deratings the user gave.
        /// </summary>
        public virtual void OnTemperatureChange(Excel.Range target = null)
        {
            var temperature = ExcelEnum.FromCell(Mapper.IO.Read(MAINSHEET.TEMPERATURE), typeof(double?)) as double?;
            if (temperature == null) return;
            var derating = Factors.TemperatureDerating(temperature.Value) / InputUnits.Stress;
            if (IsListed(MAINSHEET.MATERIALCLASS))
            {
                Write(MAINSHEET.YIELDSTRESSTEMPERATUREDERATING, derating);
                Write(MAINSHEET.TENSILESTRENGTHTEMPERATUREDERATING, derating);
            }
            if (IsListed(MAINSHEET.LINERMATERIALCLASS))
            {
                Write(MAINSHEET.LINERYIELDSTRESSTEMPERATUREDERATING, derating);
                Write(MAINSHEET.LINERTENSILESTRENGTHTEMPERATUREDERATING, derating);
            }
        }

        public virtual void OnFuFyTempChange(Excel.Range target = null)
        {
            OnMaterialClassToCustom(target);
        }

        public virtual void OnManuProcessChange(Excel.Range target = null)
        {
            var process = ExcelEnum.LookupStringGetEnum<ManufacturingProcess>(Mapper.IO.Read(MAINSHEET.MANUFACTURINGPROCESS));
            if (process != null) Write(MAINSHEET.FABRICATIONFACTOR, Factors.AlphaFab(process.Value));
        }

        /// <summary>
        /// An emptied fabrication factor is taken again from the manufacturing process.
        /// </summary>
        public virtual void OnFabrFactorChange(Excel.Range target = null)
        {
            if (Mapper.IO.Read(MAINSHEET.FABRICATIONFACTOR) == null) OnManuProcessChange(target);
        }

        /// <summary>
        /// The load input handlers empty the cells that the chosen option does not use.
        /// </summary>
        public virtual void OnMomentTypeChange(Excel.Range target = null)
        {
            var option = ExcelEnum.LookupStringGetEnum<MomentInputOption>(Mapper.IO.Read(MAINSHEET.MOMENTINPUTOPTION));
            ClearUnused(option == MomentInputOption.Implicit, option == MomentInputOption.NA,
                MAINSHEET.MOMENTFUNCTIONAL, MAINSHEET.MOMENTENVIRONMENTAL, MAINSHEET.LOADEFFECTFACTORMOMENT);
        }

        public virtual void OnForceTypeChange(Excel.Range target = null)
        {
            var option = ExcelEnum.LookupStringGetEnum<ForceInputOption>(Mapper.IO.Read(MAINSHEET.FORCEINPUTOPTION));
            if (option == ForceInputOption.NA) ClearUnused(false, true, MAINSHEET.FORCEFUNCTIONAL, MAINSHEET.FORCEENVIRONMENTAL, MAINSHEET.LOADEFFECTFACTORFORCE);
        }

        public virtual void OnStrainTypeChange(Excel.Range target = null)
        {
            var option = ExcelEnum.LookupStringGetEnum<StrainInputOption>(Mapper.IO.Read(MAINSHEET.STRAININPUTOPTION));
            ClearUnused(option == StrainInputOption.Implicit, option == StrainInputOption.NA,
                MAINSHEET.STRAINFUNCTIONAL, MAINSHEET.STRAINENVIRONMENTAL, MAINSHEET.LOADEFFECTFACTORSTRAIN);
        }

        private void ClearUnused(bool implicitInput, bool notApplicable, string functional, string environmental, string loadEffectFactor)
        {
            if (implicitInput || notApplicable)
            {
                Write(functional, null);
                Write(environmental, null);
            }
            if (!implicitInput) Write(loadEffectFactor, null);
        }

        private bool IsListed(string materialClassName)
        {
            var materialClass = ExcelEnum.LookupStringGetEnum<MaterialClass>(Mapper.IO.Read(materialClassName));
            return materialClass == null || materialClass == MaterialClass.List;
        }

        /// <summary>
        /// Writes a derived cell with events off, so the write does not pass for a user's edit.
        /// </summary>
        private void Write(string name, object value)
        {
            var application = Mapper.IO.Application;
            var events = application.EnableEvents;
            application.EnableEvents = false;
            try
            {
                Mapper.IO.Write(name, value);
            }
            finally
            {
                application.EnableEvents = events;
            }
        }

        /// <summary>
        /// A number on the sheet in SI, as its map reads it.
        /// </summary>
        private double? Cell(string name)
            => ExcelEnum.FromCell(Mapper.IO.Read(name), typeof(double?), Mapper.IO.UnitOf(name)) as double?;

        private Map<T> DefineMap<T>(Func<Keys, string> key, Expression<Func<ExcelInputData, T>> property)
            => Mapper.Define(this, key(MapKeys), property);

        private static readonly Keys MapKeys = new Keys();

        /// <summary>
        /// The Main sheet's name of each input.
        /// </summary>
        private sealed class Keys
        {
            public string SteelDiameter => MAINSHEET.STEELDIAMETER;
            public string SteelDiameterInputOption => MAINSHEET.STEELDIAMETERINPUTOPTION;
            public string SteelWallThicknessNominal => MAINSHEET.STEELWALLTHICKNESSNOMINAL;
            public string SteelWallThicknessFabricationTolerance => MAINSHEET.STEELWALLTHICKNESSFABRICATIONTOLERANCE;
            public string ErosionAllowance => MAINSHEET.EROSIONALLOWANCE;
            public string SteelWallThicknessFabricationToleranceInputOption => MAINSHEET.STEELWALLTHICKNESSFABRICATIONTOLERANCEINPUTOPTION;
            public string SteelWallThicknessCorrosionAllowance => MAINSHEET.STEELWALLTHICKNESSCORROSIONALLOWANCE;
            public string OutOfRoundness => MAINSHEET.OUTOFROUNDNESS;
            public string GirthWeldFactor => MAINSHEET.GIRTHWELDFACTOR;
            public string MaterialClass => MAINSHEET.MATERIALCLASS;
            public string SMYS => MAINSHEET.SMYS;
            public string SMTS => MAINSHEET.SMTS;
            public string Temperature => MAINSHEET.TEMPERATURE;
            public string YieldStressTemperatureDerating => MAINSHEET.YIELDSTRESSTEMPERATUREDERATING;
            public string TensileStrengthTemperatureDerating => MAINSHEET.TENSILESTRENGTHTEMPERATUREDERATING;
            public string Emodulus => MAINSHEET.EMODULUS;
            public string PoissonsRatio => MAINSHEET.POISSONSRATIO;
            public string MaxYieldToTensileRatio => MAINSHEET.MAXYIELDTOTENSILERATIO;
            public string ManufacturingProcess => MAINSHEET.MANUFACTURINGPROCESS;
            public string FabricationFactor => MAINSHEET.FABRICATIONFACTOR;
            public string MaterialHasLuderPlateau => MAINSHEET.MATERIALHASLUDERPLATEAU;
            public string SupplementaryRequirementU => MAINSHEET.SUPPLEMENTARYREQUIREMENTU;
            public string LinerWallThicknessNominal => MAINSHEET.LINERWALLTHICKNESS;
            public string LinerEnabled => MAINSHEET.LINERENABLED;
            public string LinerType => MAINSHEET.LINERTYPE;
            public string LinerMaterialClass => MAINSHEET.LINERMATERIALCLASS;
            public string LinerSMYS => MAINSHEET.LINERSMYS;
            public string LinerSMTS => MAINSHEET.LINERSMTS;
            public string LinerYieldStressTemperatureDerating => MAINSHEET.LINERYIELDSTRESSTEMPERATUREDERATING;
            public string LinerTensileStrengthTemperatureDerating => MAINSHEET.LINERTENSILESTRENGTHTEMPERATUREDERATING;
            public string IncidentalToDesignPressureRatio => MAINSHEET.INCIDENTALTODESIGNPRESSURERATIO;
            public string WaterDepth => MAINSHEET.WATERDEPTH;
            public string WaterDensityExternal => MAINSHEET.MASSDENSITYEXTERNAL;
            public string MinElevation => MAINSHEET.MINELEVATION;
            public string MaxElevation => MAINSHEET.MAXELEVATION;
            public string NominalDiameterArrestor => MAINSHEET.NOMINALARRESTORDIAMETER;
            public string NominalLengthArrestor => MAINSHEET.NOMINALLENGTHARRESTOR;
            public string NominalThicknessArrestor => MAINSHEET.NOMINALTHICKNESSARRESTOR;
            public string SMYSArrestor => MAINSHEET.SMYSARRESTOR;
            public string ArrestorEnabled => MAINSHEET.ARRESTORENABLED;
            public string ArrestorDiameterInputOption => MAINSHEET.ARRESTORDIAMETERINPUTOPTION;
        }

        private static class InputMapperHolder
        {
            public static Mapper MaterialMapper;
            public static Mapper LinerMaterialMapper;
            public static Mapper TemperatureMapper;
            public static Mapper ManufacturingMapper;
            public static Mapper LoadMapper;
            public static Mapper ArrestorMapper;
            public static Mapper GeometryMapper;
        }
    }
}
