/*
 * Defines ExcelAdapter, the COM-visible object that a workbook or macro creates to drive the
 * pipeline checks. It holds an ExcelModel, exposes that model's inputs and results, and reports
 * the licence state from a stored auth token. AutoDispatch lets late-bound callers such as VBA
 * reach its public members by name through IDispatch. Inputs and Results are read through Model on
 * every access, so they follow whichever model is currently assigned. The public run flags all
 * start as true and a caller can change them.
 */
using System;
using System.Runtime.InteropServices;
using MelroVel;
using log4net;
using STF101.Models;
using STF101.Interop.Auth;
using FluentValidation;
using FluentValidation.Results;
using STF101.RuntimeValidation.enums;
using STF101.Validators;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using STF101.Initialization;
using STF101.Interop.AdapterExceptions;
using STF101.Interop.Constants;
using STF101.Interop.Properties;
using STF101.Models.Interfaces.InputInterfaces;
using STF101.Models.Standard.Dcc;
using UIOut = STF101.UI.OutputUnits;


namespace STF101.Interop
{
    /// <summary>
    /// ExcelAdapter
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch), ComVisible(true)]
    public partial class ExcelAdapter : ExcelIO
    {
        /// <summary>
        /// Private, so only this class assigns it. Inputs and Results read it without a null check,
        /// so reading either before a model is assigned throws NullReferenceException.
        /// </summary>
        private ExcelModel Model { get; set; }

        internal ExcelModel CurrentModel => Model;

        private readonly ILog _log = GlobalLogging.Log;
        private readonly IAuthService _auth;
        private IUiService _uiService;
        private RuntimeValidation _runtimeValidation;

        /// <summary>
        /// Created on first use, so nothing loads the WPF dialogs until a question must be put.
        /// </summary>
        private IUiService UiService => _uiService ??= new GuiService();

        private readonly Dictionary<string, AbstractValidator<ISTF101Inputs>> _validators = new Dictionary<string, AbstractValidator<ISTF101Inputs>>();
        private readonly Dictionary<string, bool> _inputsValid = new Dictionary<string, bool>();
        private readonly HashSet<string> _markedInputs = new HashSet<string>();
        private readonly List<string> _statusMessages = new List<string>();
        private ValidationSeverity _statusSeverity;

        /// <summary>
        /// Gives other types in this assembly read-only access to the _log field; it returns that
        /// field rather than creating a separate logger.
        /// </summary>
        internal ILog Log => _log;

        /// <summary>
        /// The as cast returns null instead of throwing when Model.Inputs holds an input type other
        /// than ExcelInputData, so callers must handle a null result.
        /// </summary>
        public ExcelInputData Inputs => Model.Inputs as ExcelInputData;

        /// <summary>
        /// Evaluated on every access, so once the model is replaced this returns the new model's
        /// results.
        /// </summary>
        public ResultData Results => Model.Results;

        /// <summary>
        /// A null token is how the class represents having no valid licence, and LicenceStatus
        /// checks for null before it reads Status.
        /// </summary>
        private AuthToken AuthToken { get; set; }

        /// <summary>
        /// Example: with no token the result is "Licence is invalid"; with a token it is whatever
        /// the token's Status holds, passed through unchanged.
        /// </summary>
        public string LicenceStatus { get { return AuthToken == null ? "Licence is invalid" : AuthToken.Status; } }

        /// <summary>
        /// COM clients need a public parameterless constructor to create the object. This one
        /// chains to the internal constructor, passing null for the UI service and, through that
        /// constructor's default, null for the auth service.
        /// </summary>
        public ExcelAdapter() : this(null)
        {
            
        }

        /// <summary>
        /// Both dependencies are optional and default to null, so the public constructor and
        /// callers inside the assembly all reach this same constructor.
        /// </summary>
        internal ExcelAdapter(IUiService uiService = null, IAuthService auth = null)
        {
            _uiService = uiService;
            _auth = auth ?? new OneLicenceService(ResourceAssembly.AssemblyProduct, AssemblyData.GetVersionString());
            AuthToken = _getNewAuthToken(_auth);
            _initialize();
        }

        private void _initialize()
        {
            _runtimeValidation = new RuntimeValidation();
            WorkbookConnect += _onWorkbookConnect;
        }

        /// <summary>
        /// Takes cancel by reference, in the shape of Excel's before-close event, where setting it
        /// to true keeps the workbook open.
        /// </summary>
        private void _onWorkBookBeforeClose(ref bool cancel)
        {
            if (AuthToken != null) _auth.Release(AuthToken);
            _runtimeValidation.Dispose();
        }

        private void _ensureCaseSheetIsProperlyWiredUp(object sh)
        {
            var sheet = (Worksheet)sh;
            if (!sheet.Name.Contains(CASES.CASESHEETIDENTIFIER)) return;
            foreach (var button in new[] { CASES.CASEBURSTRUN, CASES.CASECOLLAPSERUN, CASES.CASEPBUCKRUN, CASES.CASELCCRUN, CASES.CASEDCCRUN })
            {
                if (sheet.Names.FindName(button) == null) throw new CaseSheetButtonException(button);
            }
        }

        private void _onSheetDelete(object sh)
        {
            var name = ((Worksheet)sh).Name;
            _log.Info("Sheet deleted: " + name);
            var table = GetRange(STORAGESHEET.CASETABLE);
            for (var row = 1; row <= table.Rows.Count; row++)
            {
                if (Equals(table[row, 2].Value2, name)) table[row, 1].Resize(1, table.Columns.Count).ClearContents();
            }
        }

        /// <summary>
        /// These change handlers each receive the Range that changed. It can span several cells
        /// when a user pastes or fills a block, so it cannot be assumed to be a single cell.
        /// </summary>
        private void _onSizeChange(Microsoft.Office.Interop.Excel.Range target)
        {
            ClearResults();
            ResetModel(Inputs);
        }

        private void _onDistChange(Microsoft.Office.Interop.Excel.Range target)
        {
            ClearResults();
        }

        private void _onPressureChange(Microsoft.Office.Interop.Excel.Range target)
        {
            ClearResults();
        }

        private void _onStressChange(Microsoft.Office.Interop.Excel.Range target)
        {
            ClearResults();
        }

        private void _onLinerConfigurationChange(Microsoft.Office.Interop.Excel.Range target)
        {
            ClearResults();
            ResetModel(Inputs);
        }

        private void _onMomentInputOptionChange(Microsoft.Office.Interop.Excel.Range target)
        {
            var (id, od, eMod) = SteelSection();
            ((ExcelMomentLoads)Model.MomentLoads).OnMomentTypeChange(id, od, eMod);
            ClearLccResultsFromMain();
            ClearLccReport();
        }

        private void _onForceInputOptionChange(Microsoft.Office.Interop.Excel.Range target)
        {
            var (id, od, eMod) = SteelSection();
            ((ExcelAxialForceLoads)Model.AxialForceLoads).OnForceTypeChange(id, od, eMod);
            ClearLccResultsFromMain();
            ClearLccReport();
        }

        private void _onStrainInputOptionChange(Microsoft.Office.Interop.Excel.Range target)
        {
            ((ExcelStrainLoads)Model.StrainLoads).OnStrainTypeChange(Inputs.OuterDiameter ?? double.NaN);
            ClearDccResultsFromMain();
            ClearDccReport();
        }

        private void _dccSafetyFactorChange(Microsoft.Office.Interop.Excel.Range target)
        {
            ClearDccResultsFromMain();
            ClearDccReport();
        }

        private void _onWorkbookConnect(ExcelIO sender)
        {
            _addEventHandlers(sender);
            _writeAssemblyVersion();
            _writeLicenceStatus();
            ResetModel(ExcelInputData.Get(this));
            Inputs.OnWorkbookConnect();
        }

        private void _addEventHandlers(ExcelIO sender)
        {
            void On(RangeChangeEventHandler handler, params string[] names)
            {
                foreach (var name in names) sender.AddChangeHandler(name, handler);
            }
            On(_onSizeChange, MAINSHEET.STEELDIAMETER, MAINSHEET.STEELDIAMETERINPUTOPTION, MAINSHEET.STEELWALLTHICKNESSNOMINAL,
                MAINSHEET.STEELWALLTHICKNESSFABRICATIONTOLERANCE, MAINSHEET.STEELWALLTHICKNESSCORROSIONALLOWANCE, MAINSHEET.EROSIONALLOWANCE);
            On(_onDistChange, MAINSHEET.WATERDEPTH, MAINSHEET.MINELEVATION, MAINSHEET.MAXELEVATION, MAINSHEET.REFERENCEDEPTHOPERATION,
                MAINSHEET.REFERENCEDEPTHTEST, MAINSHEET.REFERENCEDEPTHMIN);
            On(_onPressureChange, MAINSHEET.PRESSUREINTERNALOPERATION, MAINSHEET.PRESSUREINTERNALTEST, MAINSHEET.PRESSUREINTERNALMIN,
                MAINSHEET.INCIDENTALTODESIGNPRESSURERATIO);
            On(_onStressChange, MAINSHEET.TEMPERATURE, MAINSHEET.SMYS, MAINSHEET.SMTS, MAINSHEET.YIELDSTRESSTEMPERATUREDERATING, MAINSHEET.TENSILESTRENGTHTEMPERATUREDERATING);
            On(_onLinerConfigurationChange, MAINSHEET.LINERENABLED, MAINSHEET.LINERTYPE, MAINSHEET.LINERWALLTHICKNESS);
            On(_onMomentInputOptionChange, MAINSHEET.MOMENTINPUTOPTION);
            On(_onForceInputOptionChange, MAINSHEET.FORCEINPUTOPTION);
            On(_onStrainInputOptionChange, MAINSHEET.STRAININPUTOPTION);
            On(_dccSafetyFactorChange, MAINSHEET.DCCSAFETYCLASS);
            sender.Workbook.SheetBeforeDelete += _onSheetDelete;
            sender.Workbook.BeforeClose += _onWorkBookBeforeClose;
            foreach (Worksheet sheet in sender.Workbook.Worksheets) _ensureCaseSheetIsProperlyWiredUp(sheet);
        }

        private void _writeAssemblyVersion()
        {
            Write(MAINSHEET.ASSEMBLYVERSION, AssemblyData.GetVersionString(true));
        }

        private AuthToken _getNewAuthToken(IAuthService auth)
        {
            try
            {
                var token = auth.Authorize();
                token.AfterExpires += _onLicenceExpires;
                return token;
            }
            catch (Exception e)
            {
                _log.Error("No licence: " + e.Message, e);
                return null;
            }
        }

        internal bool _isValidAuthorization()
        {
            return AuthToken != null && AuthToken.Check();
        }

        private void _writeLicenceStatus()
        {
            Write(MAINSHEET.LICENCESTATUS, LicenceStatus);
        }
        /// <summary>
        /// Has the standard EventHandler signature, so it can be attached to any event raised with
        /// plain EventArgs.
        /// </summary>
        private void _onLicenceExpires(object sender, EventArgs args)
        {
            AuthToken = null;
            _writeLicenceStatus();
        }

        /// <summary>
        /// Matches the (object, ModelEventArgs) handler shape, in which caller is the object that
        /// raised the model event.
        /// </summary>
        private void HandleModelWarning(object caller, ModelEventArgs e)
        {
            _log.Warn(e.Message);
            if (e.NamedRange != null) WriteModelSpecificValidationWarning(e.NamedRange, e.Message);
        }

        private void ResetModel(ExcelInputData inputs)
        {
            var operation = new ExcelOperationDesignLoadCase(this);
            var burst = new ExcelModelCaseBurstOperation(this);
            Execute();
            Model = ExcelModelFactory.GetModel(inputs, new ResultData(inputs, operation, burst), this);
            Model.BurstOperationCase = burst;
            Model.BurstTestCase = new ExcelModelCaseBurstTest(this);
            Model.CollapseCase = new ExcelModelCaseCollapse(this);
            Model.PropBucklingCase = new ExcelModelCasePropBuck(this);
            Model.LccCase = new ExcelModelCaseLcc(this);
            Model.DccCase = new ExcelModelCaseDcc(this);
            Model.OperationPressure = operation;
            Model.TestPressure = new ExcelTestPressureLoadCase(this);
            Model.MinPressure = new ExcelPminPressureLoadCase(this);
            Model.MomentLoads = new ExcelMomentLoads(this);
            Model.AxialForceLoads = new ExcelAxialForceLoads(this);
            Model.StrainLoads = new ExcelStrainLoads(this);
            Model.ModelWarning += HandleModelWarning;
        }
        private void ClearBurstResultsFromMain()
        {
            Clear(MAINSHEET.BURSTUTILISATIONFACTOR, MAINSHEET.BURSTWALLTHICKNESSMINIMUMREQUIRED, MAINSHEET.BURSTPRESSURESYSTEMTESTMINIMUM,
                MAINSHEET.BURSTPRESSUREMILLTESTMINIMUM, MAINSHEET.STATUSBURSTCALCULATIONS);
        }
        private void ClearCollapseResultsFromMain()
        {
            Clear(MAINSHEET.COLLAPSEUTILISATIONFACTOR, MAINSHEET.COLLAPSEWALLTHICKNESSMINIMUMREQUIRED, MAINSHEET.STATUSCOLLAPSECALCULATIONS);
        }
        private void ClearPropBucklingResultsFromMain()
        {
            Clear(MAINSHEET.PROPBUCKLINGUTILISATIONFACTOR, MAINSHEET.PROPBUCKLINGWALLTHICKNESSMINIMUMREQUIRED, MAINSHEET.STATUSPROPBUCKLINGCALCULATIONS,
                MAINSHEET.ARRESTORUTILISATION, MAINSHEET.ARRESTORMINDEPTHREQ);
        }
        private void ClearLccResultsFromMain()
        {
            Clear(MAINSHEET.LCCUTILISATIONFACTOR, MAINSHEET.LCCWALLTHICKNESSMINIMUMREQUIRED, MAINSHEET.STATUSLCCCALCULATIONS);
        }
        private void ClearDccResultsFromMain()
        {
            Clear(MAINSHEET.DCCUTILISATIONFACTOR, MAINSHEET.DCCWALLTHICKNESSMINIMUMREQUIRED, MAINSHEET.STATUSDCCCALCULATIONS);
        }

        /// <summary>
        /// Each flag selects one group of results, so burst results and collapse with propagation
        /// buckling results can be copied independently.
        /// </summary>
        internal void CopyDesignResultsToExcel(bool burst, bool collapseAndPropBuckling)
        {
            var r = Results;
            if (burst)
            {
                Write(MAINSHEET.BURSTUTILISATIONFACTOR, Out(r.BurstUtilisation));
                Write(MAINSHEET.BURSTWALLTHICKNESSMINIMUMREQUIRED, Out(r.BurstMinimumWallThickness, UIOut.Length));
                Write(MAINSHEET.BURSTPRESSURESYSTEMTESTMINIMUM, Out(r.MinimumSystemTestPressure, UIOut.Pressure));
                Write(MAINSHEET.BURSTPRESSUREMILLTESTMINIMUM, Out(r.MinimumMillTestPressure, UIOut.Pressure));
                Write(MAINSHEET.STATUSBURSTCALCULATIONS, Parsers.MapUtilisationText(Math.Max(r.BurstUtilisation, r.BurstTestUtilisation)));
            }
            if (collapseAndPropBuckling)
            {
                Write(MAINSHEET.COLLAPSEUTILISATIONFACTOR, Out(r.CollapseUtilisation));
                Write(MAINSHEET.COLLAPSEWALLTHICKNESSMINIMUMREQUIRED, Out(r.CollapseMinimumWallThickness, UIOut.Length));
                Write(MAINSHEET.STATUSCOLLAPSECALCULATIONS, Parsers.MapUtilisationText(r.CollapseUtilisation));
                Write(MAINSHEET.PROPBUCKLINGUTILISATIONFACTOR, Out(r.PropBucklingUtilisation));
                Write(MAINSHEET.PROPBUCKLINGWALLTHICKNESSMINIMUMREQUIRED, Out(r.PropBucklingMinimumWallThickness, UIOut.Length));
                Write(MAINSHEET.STATUSPROPBUCKLINGCALCULATIONS, Parsers.MapUtilisationText(r.PropBucklingUtilisation));
                Write(MAINSHEET.ARRESTORUTILISATION, Out(r.Arrestor?.Utilisation ?? double.NaN));
                Write(MAINSHEET.ARRESTORMINDEPTHREQ, Out(r.ArrestorMinimumDepth, UIOut.Depth));
            }
        }

        /// <summary>
        /// lcc and dcc are separate switches, so either group of load results can be copied without
        /// the other.
        /// </summary>
        internal void CopyLoadsResultsToExcel(bool lcc, bool dcc)
        {
            var r = Results;
            if (lcc)
            {
                Write(MAINSHEET.LCCUTILISATIONFACTOR, Out(r.LccUtilisation));
                Write(MAINSHEET.LCCWALLTHICKNESSMINIMUMREQUIRED, Out(r.LccMinimumWallThickness, UIOut.Length));
                Write(MAINSHEET.STATUSLCCCALCULATIONS, Parsers.MapUtilisationText(r.LccUtilisation));
            }
            if (dcc)
            {
                Write(MAINSHEET.DCCUTILISATIONFACTOR, Out(r.DccUtilisation));
                Write(MAINSHEET.DCCWALLTHICKNESSMINIMUMREQUIRED, Out(r.DccMinimumWallThickness, UIOut.Length));
                Write(MAINSHEET.STATUSDCCCALCULATIONS, Parsers.MapUtilisationText(r.DccUtilisation));
            }
        }

        public void CalculateAll()
        {
            Guarded(nameof(CalculateAll), () =>
            {
                ValidateAll();
                _runDesign();
                _runLoadInteraction();
            });
        }

        public void RunDesign()
        {
            Guarded(nameof(RunDesign), () =>
            {
                ValidateDesign();
                _runDesign();
            });
        }

        internal CalcStatus CalculateBurst()
        {
            return Calculate(BurstRunFlag, nameof(BurstValidator), Model.CalculateBurst);
        }
        internal CalcStatus CalculateCollapse()
        {
            return Calculate(CollapseAndPropBucklingRunFlag, nameof(CollapseValidator), Model.CalculateCollapse);
        }
        internal CalcStatus CalculatePropBuckling()
        {
            var status = Calculate(CollapseAndPropBucklingRunFlag, nameof(PropBucklingValidator), Model.CalculatePropBuckling);
            if (!ArrestorRunFlag) Results.Arrestor = null;
            return status;
        }

        public void RunLoadInteraction()
        {
            Guarded(nameof(RunLoadInteraction), () =>
            {
                ValidateLoadInteraction();
                _runLoadInteraction();
            });
        }

        internal CalcStatus CalculateLcc()
        {
            return Calculate(LccRunFlag, nameof(LccValidator), Model.CalculateLcc);
        }
        internal CalcStatus CalculateDcc()
        {
            return Calculate(DccRunFlag, nameof(DccValidator), Model.CalculateDcc);
        }

        private void ClearBurstReport()
        {
            DeleteSheet(BURSTREPORT.SHNAME);
        }
        private void ClearCollapseReport()
        {
            DeleteSheet(CPBREPORT.SHNAME);
        }
        private void ClearPropBucklingReport()
        {
            DeleteSheet(CPBREPORT.SHNAME);
        }
        private void ClearLccReport()
        {
            DeleteSheet(LCCREPORT.SHNAME);
        }
        private void ClearDccReport()
        {
            DeleteSheet(DCCREPORT.SHNAME);
        }

        public void ClearResults()
        {
            ClearBurstResultsFromMain();
            ClearCollapseResultsFromMain();
            ClearPropBucklingResultsFromMain();
            ClearLccResultsFromMain();
            ClearDccResultsFromMain();
            ClearBurstReport();
            ClearCollapseReport();
            ClearPropBucklingReport();
            ClearLccReport();
            ClearDccReport();
        }

        /// <summary>
        /// onxl defaults to true, so a call with no arguments, which is how a late-bound COM client
        /// would usually call it, uses the true setting.
        /// </summary>
        public double CalculateGirthWeldFactor(bool onxl = true)
        {
            Execute();
            var factor = DccCheck.GirthWeldFactor(Inputs.OuterDiameter ?? double.NaN, (Inputs.Tnom ?? double.NaN) - (Inputs.SteelWallThicknessCorrosionAllowance ?? 0));
            if (onxl) Write(MAINSHEET.GIRTHWELDFACTOR, factor);
            return factor;
        }

        /// <summary>
        /// Method to open log.
        /// </summary>
        public void OpenLog()
        {
            GlobalLogging.OpenLog();
        }


        public bool ValidateAll()
        {
            Execute();
            SetActiveModelValidators();
            ClearStatusInputValidationCell();
            WriteDesignValidationResults();
            WriteLoadInteractionValidationResults();
            return _inputsValid.Values.All(valid => valid);
        }

        public bool ValidateDesign()
        {
            Execute();
            SetActiveModelValidators();
            ClearStatusInputValidationCell();
            WriteDesignValidationResults();
            return _inputsValid[nameof(BurstValidator)] && _inputsValid[nameof(CollapseValidator)] && _inputsValid[nameof(PropBucklingValidator)];
        }

        public bool ValidateLoadInteraction()
        {
            Execute();
            SetActiveModelValidators();
            ClearStatusInputValidationCell();
            WriteLoadInteractionValidationResults();
            return _inputsValid[nameof(LccValidator)] && _inputsValid[nameof(DccValidator)];
        }

        /// <summary>
        /// Apply internal/external validation as requested
        /// </summary>
        /// 
        private void SetActiveModelValidators()
        {
            _validators.Clear();
            _inputsValid.Clear();
            if (!ValidationEnabled()) return;
            foreach (var validator in new AbstractValidator<ISTF101Inputs>[] { new BurstValidator(), new CollapseValidator(), new PropBucklingValidator(), new LccValidator(), new DccValidator() })
                _validators[validator.GetType().Name] = validator;
        }

        private void WriteDesignValidationResults()
        {
            WriteBurstValidationStatus(Validate(nameof(BurstValidator)));
            WriteCollapseValidationStatus(Validate(nameof(CollapseValidator)));
            WritePropBucklingValidationStatus(Validate(nameof(PropBucklingValidator)));
        }

        private void WriteLoadInteractionValidationResults()
        {
            WriteLccValidationStatus(Validate(nameof(LccValidator)));
            WriteDccValidationStatus(Validate(nameof(DccValidator)));
        }

        /// <summary>
        /// Runtime
        /// </summary>
        /// <param name="result"></param>
        private void WriteBurstValidationStatus(ValidationResult result)
        {
            _inputsValid[nameof(BurstValidator)] = result.IsValid;
            WriteValidationStatus(result, "Burst", MAINSHEET.BURSTCALCULATIONSENABLED, result.IsValid);
        }

        /// <summary>
        /// Takes the FluentValidation result for the collapse inputs. Its Errors list carries each
        /// failure with its property name and severity, and IsValid is true only when that list is
        /// empty.
        /// </summary>
        private void WriteCollapseValidationStatus(ValidationResult result)
        {
            _inputsValid[nameof(CollapseValidator)] = result.IsValid;
            WriteValidationStatus(result, "Collapse", MAINSHEET.COLLAPSEANDPROPBUCKLINGCALCULATIONSENABLED, result.IsValid);
        }

        private void WritePropBucklingValidationStatus(ValidationResult result)
        {
            _inputsValid[nameof(PropBucklingValidator)] = result.IsValid;
            WriteValidationStatus(result, "Propagation buckling", MAINSHEET.COLLAPSEANDPROPBUCKLINGCALCULATIONSENABLED,
                result.IsValid && _inputsValid[nameof(CollapseValidator)]);
        }

        private void WriteLccValidationStatus(ValidationResult result)
        {
            _inputsValid[nameof(LccValidator)] = result.IsValid;
            WriteValidationStatus(result, "LCC", MAINSHEET.LCCCALCULATIONSENABLED, result.IsValid);
        }

        private void WriteDccValidationStatus(ValidationResult result)
        {
            _inputsValid[nameof(DccValidator)] = result.IsValid;
            WriteValidationStatus(result, "DCC", MAINSHEET.DCCCALCULATIONSENABLED, result.IsValid);
        }

        /// <summary>
        /// JSON or Model based
        /// </summary>
        
        private void ClearStatusInputValidationCell()
        {
            Clear(MAINSHEET.STATUSINPUTVALIDATION, MAINSHEET.MESSAGEINPUTVALIDATION);
            foreach (var name in _markedInputs.ToList()) ClearModelSpecificValidationFailure(name);
            _statusMessages.Clear();
            _runtimeValidation.WarningMessagesRuntime.Clear();
            _statusSeverity = ValidationSeverity.Info;
        }

        /// <summary>
        /// Runtime
        /// </summary>
        /// <param name="result"></param>
        private void WriteToStatusInputValidationCell(ValidationResult result)
        {
            WriteToInputValidationStatusCell(result.IsValid ? ValidationSeverity.Info : ValidationSeverity.Error, result.Errors, result, _statusSeverity);
        }

        /// <summary>
        /// Runtime
        /// </summary>
        /// <param name="validationSeverity"></param>
        /// <param name="validationFailures"></param>
        /// <param name="result"></param>
        /// <param name="currentSeverity"></param>
        private void WriteToInputValidationStatusCell(ValidationSeverity validationSeverity, List<ValidationFailure> validationFailures, 
            ValidationResult result, ValidationSeverity currentSeverity)
        {
            _statusSeverity = (ValidationSeverity)Math.Max((int)validationSeverity, (int)currentSeverity);
            _statusMessages.AddRange(validationFailures.Select(failure => failure.ErrorMessage));
            var warnings = _runtimeValidation.WarningMessagesRuntime.Select(warning => warning.Message);
            Write(MAINSHEET.STATUSINPUTVALIDATION, _statusSeverity == ValidationSeverity.Info ? "Inputs are valid" : _statusSeverity.ToString());
            Write(MAINSHEET.MESSAGEINPUTVALIDATION, string.Join("; ", _statusMessages.Concat(warnings).Distinct()));
        }

        /// <summary>
        /// Model run time
        /// </summary>
        /// <param name="namedRange"></param>
        /// <param name="model"></param>
        private void WriteModelSpecificValidationFailure(string namedRange, string model)
        {
            GetRange(namedRange).Offset(0, 2).Value2 = "Invalid for " + model;
            _markedInputs.Add(namedRange);
        }

        /// <summary>
        /// Takes the same parameters as WriteModelSpecificValidationFailure: a named range that
        /// identifies the target cell, and a model name.
        /// </summary>
        private void WriteModelSpecificValidationWarning(string namedRange, string model)
        {
            GetRange(namedRange).Offset(0, 2).Value2 = "Warning: " + model;
            _markedInputs.Add(namedRange);
        }

        /// <summary>
        /// Model run time
        /// </summary>
        /// <param name="namedRange"></param>
        private void ClearModelSpecificValidationFailure(string namedRange)
        {
            GetRange(namedRange).Offset(0, 2).Value2 = null;
            _markedInputs.Remove(namedRange);
        }

        /// <summary>
        /// Check the value of the UI element to confirm if validation should be enabled or not
        /// </summary>
        /// <returns></returns>
        public bool ValidationEnabled()
        {
            return Parsers.ParseOnOffToBool(Read(MAINSHEET.VALIDATIONENABLED)?.ToString() ?? "");
        }

        private void _runDesign()
        {
            var burst = CalculateBurst() == CalcStatus.Success;
            var collapse = CalculateCollapse() == CalcStatus.Success;
            var propBuckling = CalculatePropBuckling() == CalcStatus.Success;
            CopyDesignResultsToExcel(burst, collapse && propBuckling);
            if (burst) Model.BurstReport.Create(true);
            if (collapse && propBuckling) Model.CpbReport.Create(true);
        }

        private void _runLoadInteraction()
        {
            var lcc = CalculateLcc() == CalcStatus.Success;
            var dcc = CalculateDcc() == CalcStatus.Success;
            CopyLoadsResultsToExcel(lcc, dcc);
            if (lcc) Model.LccReport.Create(true);
            if (dcc) Model.DccReport.Create(true);
        }

        /// <summary>
        /// Runs a public job behind the licence gate with the screen off; an error is logged and
        /// the user may open the log.
        /// </summary>
        private void Guarded(string job, Action run)
        {
            if (!_isValidAuthorization())
            {
                _writeLicenceStatus();
                return;
            }
            ScreenUpdating.Off();
            try
            {
                run();
            }
            catch (Exception e)
            {
                _log.Error(job + " failed", e);
                if (UiService.PopupYesNo(job + " failed: " + e.Message + "\nOpen the log?")) OpenLog();
            }
            finally
            {
                ScreenUpdating.On();
            }
        }

        /// <summary>
        /// A check runs when its flag is on and, with validation on, its inputs passed.
        /// </summary>
        private CalcStatus Calculate(bool runFlag, string validator, Func<CalcStatus> calculate)
        {
            if (!runFlag) return CalcStatus.NotRun;
            if (_inputsValid.TryGetValue(validator, out var valid) && !valid) return CalcStatus.InvalidInput;
            return calculate();
        }

        private ValidationResult Validate(string validator)
            => _validators.TryGetValue(validator, out var v) ? v.Validate(Inputs) : new ValidationResult();

        private void WriteValidationStatus(ValidationResult result, string model, string enabledMarker, bool enabled)
        {
            Write(enabledMarker, Parsers.MapBoolToYesNo(enabled));
            foreach (var failure in result.Errors)
            {
                var map = Mappers.SelectMany(m => m.Maps).FirstOrDefault(m =>
                    failure.PropertyName == m.PropertyName.TrimStart('_') || failure.PropertyName == "Steel" + m.PropertyName.TrimStart('_'));
                if (map != null) WriteModelSpecificValidationFailure(map.Name, model);
            }
            WriteToStatusInputValidationCell(result);
        }

        /// <summary>
        /// The steel pipe's inner and outer diameter and Young's modulus as the sheet now holds them.
        /// </summary>
        private (double Id, double Od, double EMod) SteelSection()
        {
            Execute();
            var od = Inputs.OuterDiameter ?? double.NaN;
            return (od - 2 * (Inputs.Tnom ?? double.NaN), od, Inputs.Emodulus ?? double.NaN);
        }

        private void Clear(params string[] names)
        {
            foreach (var name in names) Write(name, null);
        }

        private void DeleteSheet(string name)
        {
            foreach (Worksheet sheet in Workbook.Worksheets)
            {
                if (sheet.Name != name) continue;
                sheet.Delete();
                return;
            }
        }

        /// <summary>
        /// A result in the sheet's unit; a value that does not apply stays empty.
        /// </summary>
        private static object Out(double value, double unit = 1) => double.IsNaN(value) ? null : (object)(value / unit);

        /// <summary>
        /// Switch to indicate whether burst run is requested.
        /// Can be used to suppress run of burst
        /// </summary>
        public bool BurstRunFlag { get; set; } = true;

        /// <summary>
        /// Switch to indicate whether arrestor report is requested.
        /// Can be used to suppress run of burst
        /// </summary>
        public bool ArrestorRunFlag { get; set; } = true;

        /// <summary>
        /// Switch to indicate whether collapse & propagation report is requested.
        /// Can be used to suppress run of cpb
        /// </summary>
        public bool CollapseAndPropBucklingRunFlag { get; set; } = true;

        /// <summary>
        /// Switch to indicate whether lcc run is requested.
        /// Can be used to suppress run of lcc
        /// </summary>
        public bool LccRunFlag { get; set; } = true;

        /// <summary>
        /// Switch to indicate whether dcc run is requested.
        /// Can be used to suppress run of dcc
        /// </summary>
        public bool DccRunFlag { get; set; } = true;
    }
}
