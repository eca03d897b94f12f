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
using System.Windows.Forms;
using MelroVel;
using System.Diagnostics;
using log4net;
using STF101.Models;
using STF101.Interop.Auth;
using DNV.One.Licensing.Interface;
using DNV.One.Licensing.ServiceFactory;
using FluentValidation.Results;
using STF101.RuntimeValidation;
using STF101.RuntimeValidation.enums;
using STF101.Validators;
using STF101.RuntimeValidation.validation.model_based;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;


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
         
        }

        private void _initialize()
        {

        }

        /// <summary>
        /// Takes cancel by reference, in the shape of Excel's before-close event, where setting it
        /// to true keeps the workbook open.
        /// </summary>
        private void _onWorkBookBeforeClose(ref bool cancel)
        {

        }

        private void _ensureCaseSheetIsProperlyWiredUp(object sh)
        {

        }

        private void _onSheetDelete(object sh)
        {

        }

        /// <summary>
        /// These change handlers each receive the Range that changed. It can span several cells
        /// when a user pastes or fills a block, so it cannot be assumed to be a single cell.
        /// </summary>
        private void _onSizeChange(Microsoft.Office.Interop.Excel.Range target)
        {

        }

        private void _onDistChange(Microsoft.Office.Interop.Excel.Range target)
        {

        }

        private void _onPressureChange(Microsoft.Office.Interop.Excel.Range target)
        {

        }

        private void _onStressChange(Microsoft.Office.Interop.Excel.Range target)
        {

        }

        private void _onLinerConfigurationChange(Microsoft.Office.Interop.Excel.Range target)
        {

        }

        private void _onMomentInputOptionChange(Microsoft.Office.Interop.Excel.Range target)
        {

        }

        private void _onForceInputOptionChange(Microsoft.Office.Interop.Excel.Range target)
        {

        }

        private void _onStrainInputOptionChange(Microsoft.Office.Interop.Excel.Range target)
        {

        }

        private void _dccSafetyFactorChange(Microsoft.Office.Interop.Excel.Range target)
        {

        }

        private void _onWorkbookConnect(ExcelIO sender)
        {

        }

        private void _addEventHandlers(ExcelIO sender)
        {

        }

        private void _writeAssemblyVersion()
        {

        }

        private AuthToken _getNewAuthToken(IAuthService auth)
        {
            return null;
        }

        internal bool _isValidAuthorization()
        {
            return true;
        }

        private void _writeLicenceStatus()
        {

        }
        /// <summary>
        /// Has the standard EventHandler signature, so it can be attached to any event raised with
        /// plain EventArgs.
        /// </summary>
        private void _onLicenceExpires(object sender, EventArgs args)
        {

        }

        /// <summary>
        /// Matches the (object, ModelEventArgs) handler shape, in which caller is the object that
        /// raised the model event.
        /// </summary>
        private void HandleModelWarning(object caller, ModelEventArgs e)
        {

        }

        private void ResetModel(ExcelInputData inputs)
        {
        
        }
        private void ClearBurstResultsFromMain()
        {

        }
        private void ClearCollapseResultsFromMain()
        {

        }
        private void ClearPropBucklingResultsFromMain()
        {

        }
        private void ClearLccResultsFromMain()
        {

        }
        private void ClearDccResultsFromMain()
        {

        }

        /// <summary>
        /// Each flag selects one group of results, so burst results and collapse with propagation
        /// buckling results can be copied independently.
        /// </summary>
        internal void CopyDesignResultsToExcel(bool burst, bool collapseAndPropBuckling)
        {

        }

        /// <summary>
        /// lcc and dcc are separate switches, so either group of load results can be copied without
        /// the other.
        /// </summary>
        internal void CopyLoadsResultsToExcel(bool lcc, bool dcc)
        {

        }

        public void CalculateAll()
        {

        }

        public void RunDesign()
        {

        }

        internal CalcStatus CalculateBurst()
        {
            return default(CalcStatus);
        }
        internal CalcStatus CalculateCollapse()
        {
            return default(CalcStatus);

        }
        internal CalcStatus CalculatePropBuckling()
        {
            return default(CalcStatus);

        }

        public void RunLoadInteraction()
        {

        }

        internal CalcStatus CalculateLcc()
        {
            return default(CalcStatus);
        }
        internal CalcStatus CalculateDcc()
        {
            return default(CalcStatus);

        }

        private void ClearBurstReport()
        {
        
        }
        private void ClearCollapseReport()
        {
        
        }
        private void ClearPropBucklingReport()
        {
        
        }
        private void ClearLccReport()
        {
        
        }
        private void ClearDccReport()
        {
        
        }

        public void ClearResults()
        {
          
        }

        /// <summary>
        /// onxl defaults to true, so a call with no arguments, which is how a late-bound COM client
        /// would usually call it, uses the true setting.
        /// </summary>
        public double CalculateGirthWeldFactor(bool onxl = true)
        {
            return 0;
        }

        /// <summary>
        /// Method to open log.
        /// </summary>
        public void OpenLog()
        {

        }


        public bool ValidateAll()
        {
            return true;
        }

        public bool ValidateDesign()
        {
            return true;
        }

        public bool ValidateLoadInteraction()
        {
            return true;
        }

        /// <summary>
        /// Apply internal/external validation as requested
        /// </summary>
        /// 
        private void SetActiveModelValidators()
        {

        }

        private void WriteDesignValidationResults()
        {

        }

        private void WriteLoadInteractionValidationResults()
        {

        }

        /// <summary>
        /// Runtime
        /// </summary>
        /// <param name="result"></param>
        private void WriteBurstValidationStatus(ValidationResult result)
        {
         
        }

        /// <summary>
        /// Takes the FluentValidation result for the collapse inputs. Its Errors list carries each
        /// failure with its property name and severity, and IsValid is true only when that list is
        /// empty.
        /// </summary>
        private void WriteCollapseValidationStatus(ValidationResult result)
        {
        
        }

        private void WritePropBucklingValidationStatus(ValidationResult result)
        {
            
        }

        private void WriteLccValidationStatus(ValidationResult result)
        {
            
        }

        private void WriteDccValidationStatus(ValidationResult result)
        {
            
        }

        /// <summary>
        /// JSON or Model based
        /// </summary>
        
        private void ClearStatusInputValidationCell()
        {
        
        }

        /// <summary>
        /// Runtime
        /// </summary>
        /// <param name="result"></param>
        private void WriteToStatusInputValidationCell(ValidationResult result)
        {
           
        }

        /// <summary>
        /// Runtime
        /// </summary>
        /// <param name="validationSeverity"></param>
        /// <param name="validationFailures"></param>
        /// <param name="result"></param>
        /// <param name="validationSeverity1"></param>
        private void WriteToInputValidationStatusCell(ValidationSeverity validationSeverity, List<ValidationFailure> validationFailures, 
            ValidationResult result, ValidationSeverity validationSeverity1)
        {
       
        }

        /// <summary>
        /// Model run time
        /// </summary>
        /// <param name="namedRange"></param>
        /// <param name="model"></param>
        private void WriteModelSpecificValidationFailure(string namedRange, string model)
        {
      
        }

        /// <summary>
        /// Takes the same parameters as WriteModelSpecificValidationFailure: a named range that
        /// identifies the target cell, and a model name.
        /// </summary>
        private void WriteModelSpecificValidationWarning(string namedRange, string model)
        {
      
        }

        /// <summary>
        /// Model run time
        /// </summary>
        /// <param name="namedRange"></param>
        private void ClearModelSpecificValidationFailure(string namedRange)
        {
       
        }

        /// <summary>
        /// Check the value of the UI element to confirm if validation should be enabled or not
        /// </summary>
        /// <returns></returns>
        public bool ValidationEnabled()
        {
            return true;
        }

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
