namespace Evdanor.Models.Models.Workflow
{
    /// <summary>
    /// Enumaration of all possible workflow states.
    /// </summary>
    public enum WorkflowState
    {
        /// <summary>
        /// The workflow stopped
        /// </summary>
        Stopped,
        /// <summary>
        /// The workflow is running
        /// </summary>
        Running,
        /// <summary>
        /// The workflow paused
        /// </summary>
        Paused,
        /// <summary>
        /// The workflow has been canceled
        /// </summary>
        Canceled,
        /// <summary>
        /// The workflow cancelation requested
        /// </summary>
        CancelationRequested,
        /// <summary>
        /// The workflow is loading
        /// </summary>
        Loading,
        /// <summary>
        /// The workflow loading datev structure
        /// </summary>
        LoadingDatevStructure,
        /// <summary>
        /// The workflow loading datev structure for MyTaxes
        /// </summary>
        LoadingDatevMyTaxesStructure,
        /// <summary>
        /// The workflow loading folder structure
        /// </summary>
        LoadingFolderStructure,
        /// <summary>
        /// The workflow loading agenda structure
        /// </summary>
        LoadingAgendaStructure,
        /// <summary>
        /// The workflow loading belegebox structure
        /// </summary>
        LoadingBelegeboxStructure,
        /// <summary>
        /// The workflow loadind datev personnel structure
        /// </summary>
        LoadindDatevPersonnelStructure,
        /// <summary>
        /// The workflow analysis completed
        /// </summary>
        AnalysisCompleted,
        /// <summary>
        /// The workflow is running output
        /// </summary>
        RunningOutput,
        /// <summary>
        /// The workflow is running output PDF single
        /// </summary>
        RunningOutputPdfSingle,
        /// <summary>
        /// The workflow is running output TIFF single
        /// </summary>
        RunningOutputTiffSingle,
        /// <summary>
        /// The workflow is running output PDF multi
        /// </summary>
        RunningOutputPdfMulti,
        /// <summary>
        /// The workflow is running output TIFF multi
        /// </summary>
        RunningOutputTiffMulti,
        /// <summary>
        /// The workflow is running transfer
        /// </summary>
        RunningTransfer,
        /// <summary>
        /// The workflow running transfer finished
        /// </summary>
        RunningTransferFinished,
        /// <summary>
        /// The workflow running transfer finished with errors
        /// </summary>
        RunningTransferFinishedWithErrors,
        /// <summary>
        /// The workflow sending transfer service finished
        /// </summary>
        SendingTransferServiceFinished,
        /// <summary>
        /// Members have no explicit values, so adding one mid-list changes the numbers of all later
        /// states and breaks any stored or exchanged integers.
        /// </summary>
        StartingWorkflow,
        RunningOsirisSeparation,
        RunningRaClassification,
        /// <summary>
        /// The workflow email send failed
        /// </summary>
        EmailSendFailed,
        /// <summary>
        /// The workflow create documents failed
        /// </summary>
        CreateDocumentsFailed,
        /// <summary>
        /// The workflow cache files failed
        /// </summary>
        CacheFilesFailed,
        /// <summary>
        /// The workflow finished with errors
        /// </summary>
        FinishedWithErrors,
        /// <summary>
        /// The workflow finished
        /// </summary>
        Finished,
        /// <summary>
        /// The workflow change register type
        /// </summary>
        ChangeRegisterType,
        /// <summary>
        /// The workflow held for review
        /// </summary>
        HeldForReview
    }
}
