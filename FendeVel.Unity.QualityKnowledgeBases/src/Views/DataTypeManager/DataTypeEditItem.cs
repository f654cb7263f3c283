/*
 * Backs the editing of one data type in a locale: its name, its locale and its list of tokens. The
 * item starts either from an existing model assigned through Model or empty as a new entry, and
 * the token commands change only the local Tokens collection and the removed-token list. Save then
 * writes the pending changes to the model: it creates or renames the data type, removes deleted
 * tokens, and adds or updates the remaining ones. Name validation runs through IDataErrorInfo as a
 * chain of checks against the sibling items in ExistDataTypes, and the checks show message boxes
 * while they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Microsoft.Practices.Unity;
using FendeVel.BlueFusionPP;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Converters;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Services;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.DataTypeManager
{
  public class DataTypeEditItem : NameEditPM, IQKBEntity, IEntity, IDataErrorInfo, IOverriddable
  {
    /// <summary>
    /// The logger is named after the namespace of the declaring type, not after the class itself.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace );
    public static readonly string NamePropertyName = "Name";

    #region Var...
    IMessageBoxService svcMsgBox;
    IIconService svcIcon;
    IQKBIconService svcQKBIcon;

    QKBDataType datatype = null;
    IUnityContainer container = null;
    IQKBToken selectedToken = null;
    IQKBLocale locale = null;
    IQKBLocaleService svcLocale = null;
    /// <summary>
    /// Tokens deleted in the editor are kept here so that Save can remove them from the model by
    /// name.
    /// </summary>
    IList<IQKBToken> removedTokens = null;
    /// <summary>
    /// Set by any add or delete, and by an edit that changes the name beyond letter case; it is one
    /// of the three inputs to IsDirty.
    /// </summary>
    bool tokensChanged = false;
    /// <summary>
    /// Remembers that the user has already answered the override prompt for the current name, so
    /// that repeated validation does not ask again; UpdateName clears it.
    /// </summary>
    bool confirmedOverride = false;
    bool isLocked = false;
    IQKBEntity overriddenBy = null;

    #endregion

    #region Properties
    public VisualCommand AddToken
    {
      get;
      private set;
    }
    public VisualCommand EditToken
    {
      get;
      private set;
    }
    public VisualCommand DeleteToken
    {
      get;
      private set;
    }
    #endregion

    #region Constructors
    public DataTypeEditItem( IUnityContainer container , IMessageBoxService svcMsgBox
                           , IQKBIconService svcQKBIcon, IIconService svcIcon )
    {
      this.container = container;
      this.svcMsgBox = svcMsgBox;
      this.svcQKBIcon        = svcQKBIcon;
      this.svcIcon           = svcIcon;

      svcLocale = this.container.Resolve<IQKBLocaleService>();
      Tokens = new System.Collections.ObjectModel.ObservableCollection<IQKBToken>();
      removedTokens = new List<IQKBToken>();
      InitCommands();
    }

    private void InitCommands()
    {
      AddToken = new VisualCommand( new Action( ExecuteAddToken ) ,
                                   Properties.Resources.CommandAddTokenText ,
                                   svcIcon.GetActionIcon( "Add16.png" ) ,
                                   Properties.Resources.CommandAddTokenToolTip );
      AddToken.IsEnabled = true;

      EditToken = new VisualCommand( new Action( ExecuteEditToken ) ,
                                    Properties.Resources.CommandEditTokenText ,
                                    svcIcon.GetActionIcon( "Edit16.png" ) ,
                                    Properties.Resources.CommandEditTokenToolTip );
      EditToken.IsEnabled = false;

      DeleteToken = new VisualCommand( new Action( ExecuteDeleteToken ) ,
                                      Properties.Resources.CommandDeleteTokenText ,
                                      svcIcon.GetActionIcon( "Delete16.png" ) ,
                                      Properties.Resources.CommandDeleteTokenToolTip );
      DeleteToken.IsEnabled = false;
    }

    #endregion

    #region AddToken, EditToken, DeleteToken...
    /// <summary>
    /// The new token is added only to the local collection; it reaches the model when Save finds
    /// that the token's own Save returns false.
    /// </summary>
    private void ExecuteAddToken()
    {
      var presenter = CreateRenameDlgPresenter( string.Empty );
      presenter.Title = Properties.Resources.AddTokenDialogTitle;
      var result = presenter.Show();
      if ( result )
      {
        tokensChanged = true;
        IQKBToken newToken = new QKBToken( presenter.Name );
        Tokens.Add( newToken );
        SelectedToken = newToken;
        //Need this to reevaluate the "IsDirty" property cause no other properties in this class are affected
        FirePropertyChanged("DataType");
      }
    }

    /// <summary>
    /// ExistedNames is a deferred LINQ projection over Tokens, so the dialog sees the collection as
    /// it is when it enumerates the names.
    /// </summary>
    private RenameTokenDialogPresenter CreateRenameDlgPresenter( string initName )
    {
      var presenter = container.Resolve<RenameTokenDialogPresenter>();
      presenter.QKBEntity = this;
      presenter.InitialName = initName;
      presenter.Label = Properties.Resources.AddEditTokenDialogLabel;
      presenter.ExistedNames = Tokens.Select( token => token.Name );

      return presenter;
    }

    /// <summary>
    /// Relies on EditToken being enabled only while a token is selected, because selectedToken is
    /// dereferenced without a null check.
    /// </summary>
    private void ExecuteEditToken()
    {
      var presenter = CreateRenameDlgPresenter( selectedToken.Name );
      presenter.Title = Properties.Resources.EditTokenDialogTitle;
      var result = presenter.Show();
      if ( result )
      {
        // Once tokensChanged is true it stays true; otherwise a case-only rename such as "abc" to
        // "ABC" leaves it false, although the new name is still assigned.
        tokensChanged = tokensChanged ||
            !string.Equals( selectedToken.Name, presenter.Name, StringComparison.CurrentCultureIgnoreCase );
        ( SelectedToken as Objects.QKBToken ).Name = presenter.Name;
        //Need this to reevaluate the "IsDirty" property cause no other properties in this class are affected
        FirePropertyChanged("DataType");
      }
    }

    /// <summary>
    /// Selection after a delete stays at the same index, clamped to the new last item. Example:
    /// with tokens [a,b,c], deleting c at index 2 leaves a count of 2, so Min(1,2)=1 and b is
    /// selected. Deleting the only token gives Min(-1,0)=-1, and the selection is cleared.
    /// </summary>
    private void ExecuteDeleteToken()
    {
      tokensChanged = true;
      int currentIndex = Tokens.IndexOf( SelectedToken );

      removedTokens.Add( SelectedToken );
      Tokens.Remove( SelectedToken );

      //Need this to reevaluate the "IsDirty" property cause no other properties in this class are affected
      FirePropertyChanged("DataType");

      currentIndex = Math.Min( Tokens.Count - 1 , currentIndex );
      if ( currentIndex < 0 )
        SelectedToken = null;
      else
        SelectedToken = Tokens[currentIndex];
    }
    #endregion


    #region Properties...
    public IEnumerable<DataTypeEditItem> ExistDataTypes { get; internal set; }
    public IList<IQKBDataType> OpenedDefsDataTypes { get; internal set; }
    public IList<IQKBDefinition> OpenedDefinitions { get; internal set; }
    public Window DialogContainer { get; internal set; }

    public IList<IQKBLocale> AvailableLocales { get; internal set; }

    public bool IsLocaleReadOnly { get; private set; }

    /// <summary>
    /// This is the working copy of the tokens; the model's own token list changes only in Save.
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<IQKBToken> Tokens { get; private set; }

    /// <summary>
    /// True for a new item, for a name that differs from the model's name ignoring case, or after
    /// any token change recorded in tokensChanged.
    /// </summary>
    public bool IsDirty
    {
      get
      {
        return IsNew || NameChanged || tokensChanged;
      }
    }

    private bool IsNew
    {
      get
      {
        return datatype == null;
      }
    }

    private bool NameChanged
    {
      get
      {
        // The comparison ignores case, so "Abc" against "abc" counts as unchanged here. Save
        // compares the names with plain equality, however, and does rename in that case once the
        // item is dirty for another reason.
        return datatype != null && !string.Equals( datatype.Name , Name , StringComparison.CurrentCultureIgnoreCase );
      }
    }

    public bool IsReadOnly
    {
      get
      {
        // A new item is never read-only. An existing one is read-only when its model says so, or
        // when it appears in OpenedDefsDataTypes.
        return !IsNew && (datatype.IsReadOnly || (OpenedDefsDataTypes != null && OpenedDefsDataTypes.Contains( datatype )));
      }
    }

    public bool IsRemovable
    {
      get
      {
        // Mirrors IsReadOnly but with its own rule: a new item is always removable, and an
        // existing one is removable only when it is neither read-only nor in OpenedDefsDataTypes.
        return IsNew || (false == datatype.IsReadOnly && (OpenedDefsDataTypes == null || false == OpenedDefsDataTypes.Contains( datatype )));
      }
    }

    public IQKBToken SelectedToken
    {
      get
      {
        return this.selectedToken;
      }
      set
      {
        // The setter only acts on a real change, and it refreshes the command states before
        // raising the notification, so the bound buttons follow the selection.
        if ( selectedToken != value )
        {
          selectedToken = value;
          UpdateCommands();
          FirePropertyChanged( "SelectedToken" );
        }
      }
    }
    private void UpdateCommands()
    {
      AddToken.IsEnabled = !IsReadOnly;
      EditToken.IsEnabled = !IsReadOnly && selectedToken != null;
      // EditToken.IsEnabled already requires a selected token, so the && short-circuit keeps
      // SelectedToken.IsRemovable from being read when nothing is selected.
      DeleteToken.IsEnabled = EditToken.IsEnabled && SelectedToken.IsRemovable;
    }

    public IQKBLocale Locale
    {
      get
      {
        return this.locale;
      }
      set
      {
        // Assigning null is ignored, so once a locale has been set it can only be replaced by
        // another one.
        if ( locale != value && value != null )
        {
          locale = value;
          FirePropertyChanged( "Locale" );
        }
      }
    }
    public bool IsLocked
    {
      get
      {
        return false;
      }
    }

    public IQKBDataType Model
    {
      get
      {
        return datatype;
      }
      // A value that is not a QKBDataType is cast to null and takes the same path as null: all
      // three token commands are disabled and no fields are loaded.
      set
      {
        if ( datatype != value )
        {
          datatype = value as QKBDataType;
          if ( datatype != null )
          {
            // A loaded model fixes the locale, marks it read-only, copies the name and the tokens,
            // and selects the first token. RefreshDataTypeProperties then recomputes the read-only
            // flags and the command states.
            Locale = datatype.Locale;
            IsLocaleReadOnly = true;
            FirePropertyChanged( "IsLocaleReadOnly" );
            Name = datatype.Name;
            FirePropertyChanged( "Name" );
            Tokens.Clear();
            foreach ( var token in datatype.Tokens )
              Tokens.Add( token );

            if ( Tokens.Count > 0 )
              SelectedToken = Tokens[0];

            RefreshDataTypeProperties();
            return;
          }

          AddToken.IsEnabled = false;
          EditToken.IsEnabled = false;
          DeleteToken.IsEnabled = false;
        }
      }
    }
    /// <summary>
    /// Raises the derived flags and re-runs UpdateCommands; call it after OpenedDefsDataTypes
    /// changes, because IsReadOnly depends on that list.
    /// </summary>
    public void RefreshDataTypeProperties()
    {
      FirePropertyChanged( "IsReadOnly" );
      FirePropertyChanged( "IsRemovable" );
      FirePropertyChanged( "IsLocked" );
      UpdateCommands();
    }

    /// <summary>
    /// This is used to create a copy for a child node given a parent node
    /// </summary>
    public DataTypeEditItem Clone( string name )
    {
      // The copy has no model, so it counts as new and dirty. Its tokens are new QKBToken objects
      // built from the names alone, and its locale is copied and locked.
      DataTypeEditItem q = container.Resolve<DataTypeEditItem>();
      q.Name = name;
      foreach ( var parentToken in Tokens )
        q.Tokens.Add( new QKBToken( parentToken.Name ) );
      q.Locale = locale;
      q.IsLocaleReadOnly = true;
      return q;
    }
    #endregion

    #region Save & GetMessage
    /// <summary>
    /// Errors are collected and not thrown one by one. When creating or renaming the data type
    /// fails, the token steps are skipped. Token failures are gathered while the remaining tokens
    /// are still processed, and everything is thrown together at the end as one exception.
    /// </summary>
    public void Save()
    {
      if ( !IsDirty )
        return;
      StringBuilder errmsg = new StringBuilder();
      bool hasErr = false;

      #region Create or save the data type
      // A missing model means a new item; the locale service creates the data type, and the result
      // becomes the model for the token steps that follow.
      if ( datatype == null )
      {
        try
        {
          datatype = svcLocale.AddDataType( Locale , Name ) as QKBDataType;
        }
        catch ( Exception ex )
        {
          hasErr = true;
          errmsg.Append( string.Format( Properties.Resources.ManageDataTypeDialogNewDatatypeErrorMsg , Name , GetMessage( ex ) ) );
          errmsg.Append( Environment.NewLine );
        }
      }
      else if ( datatype.Name != Name )
      {
        try
        {
          datatype.SetNewName( Name );
        }
        catch ( Exception ex )
        {
          hasErr = true;
          log.ErrorFormat( "Failed to rename data type {0} - {1}" , datatype.Name , ex );
          errmsg.Append( string.Format( Properties.Resources.ManageDataTypeDialogEditDatatypeErrorMsg , datatype.Name , GetMessage( ex ) ) );
          errmsg.Append( Environment.NewLine );
        }
      }
      #endregion

      if ( false == hasErr )
      {
        #region Remove removed tokens
        foreach ( var token in removedTokens )
        {
          try
          {
            datatype.RemoveToken( token.Name );
          }
          catch ( Exception ex )
          {
            log.ErrorFormat( "Failed to remove token {0} from data type {1} - {2}" , token.Name , datatype.Name , ex );
            errmsg.Append( string.Format( Properties.Resources.ManageDataTypeDialogRemoveTokenErrorMsg , token.Name , datatype.Name , GetMessage( ex ) ) );
            errmsg.Append( Environment.NewLine );
          }
        }
        #endregion

        #region Save added and changed tokens
        foreach ( IQKBToken token in Tokens )
        {
          bool adding = false;
          try
          {
            // A false return from the token's own Save is taken to mean that the token is not yet
            // in the data type, so it is added by name; the adding flag lets the catch block
            // choose between the create and the edit message.
            if ( false == ( token as QKBToken ).Save() )
            {
              adding = true;
              datatype.AddToken( token.Name );
            }
          }
          catch ( Exception ex )
          {
            if ( adding )
            {
              log.ErrorFormat( "Failed to create token {0} for data type {1} - {2}" , token.Name , Name , ex );
              errmsg.Append( string.Format( Properties.Resources.ManageDataTypeDialogNewTokenErrorMsg , token.Name , Name , GetMessage( ex ) ) );
            }
            else
            {
              log.ErrorFormat( "Failed to edit token {0} for data type {1} - {2}" , token.Name , Name , ex );
              errmsg.Append( string.Format( Properties.Resources.ManageDataTypeDialogEditTokenErrorMsg , token.Name , Name , GetMessage( ex ) ) );
            }
            errmsg.Append( Environment.NewLine );
          }
        }
        #endregion
      }

      #region Throw an exception if error happens
      // Every message ends with a newline, so the trailing one is removed before the exception is
      // built.
      if ( errmsg.Length > 0 )
        throw new Exception( errmsg.Remove( errmsg.Length - Environment.NewLine.Length , Environment.NewLine.Length ).ToString() );
      #endregion
    }

    /// <summary>
    /// Exceptions of type BFExceptionSingle whose text contains "error -807" together with
    /// "Multiple data types" or "Multiple tokens" map to the localized duplicate messages. Any
    /// other exception of that type passes its own message through, and all other exceptions yield
    /// ex.Message.
    /// </summary>
    private string GetMessage( Exception ex )
    {
      if ( ex is BFExceptionSingle )
      {
        if ( ( ( BFExceptionSingle )ex ).GetMessage().Contains( "error -807" ) &&
             ( ( BFExceptionSingle )ex ).GetMessage().Contains( "Multiple data types" ) )
          return Resources.ManageDataTypeDialogDuplicateDatatypeErrorMsg;

        if ( ( ( BFExceptionSingle )ex ).GetMessage().Contains( "error -807" ) &&
             ( ( BFExceptionSingle )ex ).GetMessage().Contains( "Multiple tokens" ) )
          return Resources.ManageDataTypeDialogDuplicateTokenErrorMsg;

        return ( ( BFExceptionSingle )ex ).GetMessage();
      }

      return ex.Message;
    }
    #endregion

    #region UpdateName...
    /// <summary>
    /// Clears the override confirmation so that the user is asked again whenever the name changes.
    /// </summary>
    protected override void UpdateName()
    {
      base.UpdateName();
      confirmedOverride = false;
    }
    #endregion

    #region IDataErrorInfo members
    public string ErrorTitle
    {
      get;
      protected set;
    }

    public string Error
    {
      get
      {
        return this[ string.Empty ];
      }
    }

    /// <summary>
    /// A null or empty property name, or "Name", runs the full name validation; every other
    /// property reports no error.
    /// </summary>
    public string this[ string propertyName ]
    {
      get
      {
        string message = string.Empty;
        propertyName = propertyName ?? string.Empty;
        if ( propertyName == string.Empty || propertyName == "Name" )
        {
          message = UpdateNameError();
        }

        return message;
      }
    }

    /// <summary>
    /// The checks run in order and stop at the first one that fails, so message holds that check's
    /// text. The override confirmation runs only when all five checks pass, and it leaves the
    /// message empty when confirmed or set to "Deny_To_Override" when refused.
    /// </summary>
    protected virtual string UpdateNameError()
    {
      string message = string.Empty;

      if ( CheckNameNonEmptiness( out message ) &&
           CheckNameUniqueness( out message ) &&
           CheckNameByBluefusion( out message ) &&
           CheckTokensCount( out message ) &&
           CheckIfExistsItemToOverridebeingEdited( out message ) )
      {
        ConfirmOverrideStatus( out message );
      }

      return message;
    }

    private void ShowErrorMessage( string title , string message )
    {
      svcMsgBox.Show( DialogContainer , message , title , MessageBoxButton.OK , MessageBoxImage.Hand );
    }

    /// <summary>
    /// Like the other checks, this one shows a message box as well as returning the text, so every
    /// evaluation that fails opens a dialog.
    /// </summary>
    private bool CheckNameNonEmptiness( out string message )
    {
      // Name cannot be empty
      message = string.Empty;
      if ( string.IsNullOrEmpty( Name ) )
      {
        string title = Resources.NameValidationErrorLabelRequired;
        message = Resources.DataErrorInfoNameRequired;
        ShowErrorMessage( title , message );

        return false;
      }

      return true;
    }

    private bool CheckNameUniqueness( out string message )
    {
      // Name must be unique in a locale
      message = string.Empty;
      // Only a new item or one whose name changed is checked for duplicates.
      if ( false == IsNew && false == NameChanged )
        return true;
      IList<string> duplicatedNames =
          ExistDataTypes.Where( datatype => ( ( datatype.Locale.ID == Locale.ID ) && string.Equals( datatype.Name , Name , StringComparison.CurrentCultureIgnoreCase ) ) )
                        .Select( datatype => datatype.Name ).ToList();
      // Matches count items in the same locale ID whose name equals Name ignoring case; only two
      // or more matches fail, so a single match passes.
      if ( duplicatedNames.Count > 1 )
      {
        string title = Resources.NameValidationErrorLabelDupliated;
        message = Resources.DataErrorInfoNameMustBeUnique;
        ShowErrorMessage( title , message );

        return false;
      }

      return true;
    }

    private bool CheckNameByBluefusion( out string message )
    {
      message = string.Empty;
      if ( false == IsNew && false == NameChanged )
        return true;

      // The service result QkbCheckNameMultipleSpaces is treated as an error only when a sibling
      // data type differs from this name only in its runs of whitespace; any other result except
      // OK fails at once.
      CheckNameResult result = svcLocale.CheckDatatypeName( locale , Name );
      if ( result == CheckNameResult.QkbCheckNameMultipleSpaces )
      {
        if ( name.Contains( " " ) )
        {
          // Empty parts from consecutive spaces are skipped, and each kept part is followed by \s+
          // unless it is the last part. Example: "a  b" splits into ["a","","b"], which builds the
          // pattern ^a\s+b$ and matches "a b" as well as "a   b".
          var names = name.Split( new char[] { ' ' } );
          StringBuilder sbPattern = new StringBuilder();
          for ( int i = 0 ; i < names.Length ; i++ )
          {
            if ( string.IsNullOrEmpty( names[i] ) == false )
            {
              sbPattern.Append( Regex.Escape( names[i] ) );
              if ( i != ( names.Length - 1 ) )
                sbPattern.Append( @"\s+" );
            }
          }
          // The parts are escaped, so regex characters in a name match literally. The pattern is
          // anchored, so it matches only whole names.
          Regex reg = new Regex( "^" + sbPattern.ToString() + "$" );
          // The sibling names are trimmed before matching, and more than one match counts as a
          // duplicate.
          int dupCount = ExistDataTypes.Count( pm => reg.IsMatch( pm.Name.Trim() ) );
          if ( dupCount > 1 )
          {
            object title = new CheckNameResultToLabelConverter().Convert( result , null , null , null );
            message = new CheckNameResultToMessageConverter().Convert( result , null , new NameCheckInfo() { EntityType = this.Type , EntityName = this.name } , null ).ToString();
            ShowErrorMessage( title.ToString() , message );

            return false;
          }
        }
      }
      else if ( result != CheckNameResult.QkbCheckNameOK )
      {
        object title = new CheckNameResultToLabelConverter().Convert( result , null , null , null );
        message = new CheckNameResultToMessageConverter().Convert( result , null , new NameCheckInfo() { EntityType = this.Type , EntityName = this.name } , null ).ToString();
        ShowErrorMessage( title.ToString() , message );

        return false;
      }

      return true;
    }

    private bool CheckTokensCount( out string message )
    {
      // There should be at least one token
      message = string.Empty;
      if ( Tokens == null || Tokens.Count < 1 )
      {
        string title = Resources.DataErrorDialogTokenTitle;
        message = Resources.DataErrorInfoDatatypeMustHaveOneToken;
        ShowErrorMessage( title , message );

        return false;
      }

      return true;
    }


    /// <summary>
    /// Looks up the item that this name and locale would override within ExistDataTypes. When that
    /// item already has a model and CanOverride rejects its data type, the rename or creation is
    /// refused.
    /// </summary>
    private bool CheckIfExistsItemToOverridebeingEdited( out string message )
    {
      //need to check whether exists any data type which will be overridden by the renamed one.
      message = string.Empty;
      var renamedOverride = QKBLocaleService.FindOverride<DataTypeEditItem>( Name , locale , ExistDataTypes );
      if ( renamedOverride != null && false == renamedOverride.IsNew )
      {
        if ( CanOverride( renamedOverride.datatype ) == false )
        {
          string title = datatype == null ? Resources.DataTypeNewTitle : Resources.DataTypeRenameTitle;
          message = string.Format( Properties.Resources.DataTypeManagerOverrideDatatypeMessage , renamedOverride.datatype.Name , renamedOverride.datatype.Locale.Name );
          ShowErrorMessage( title , message );

          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Override is refused when any opened definition uses the parent data type's ID and its locale
    /// compares equal to or greater than this item's locale through QKBLocale.Compare; with no
    /// opened definitions it is always allowed.
    /// </summary>
    private bool CanOverride( IQKBDataType parent )
    {
      if ( OpenedDefinitions == null || OpenedDefinitions.Count <= 0 )
        return true;

      List<IQKBDefinition> lst = OpenedDefinitions.Where<IQKBDefinition>( def => ( FendeVel.Unity.QualityKnowledgeBases.Objects.QKBLocale.Compare( this.Locale , ( ( IQKBEntity )def ).Locale ) >= 0 && ( def.DataType.ID == parent.ID ) ) ).ToList();
      return lst == null || lst.Count <= 0;
    }

    private bool ConfirmOverrideStatus( out string message )
    {
      //need to check whether the datatype to be renamed will cause current datatype to be overridden or to overriding other rstd datatypes.
      message = string.Empty;
      // The expression reads (unchanged existing item) || (already confirmed), so a new item is
      // always checked until it has been confirmed once.
      if ( false == IsNew && false == NameChanged || confirmedOverride == true )//always confirm for new item
        return true;

      // Set before the lookups; it stays true when there is nothing to warn about, and otherwise
      // takes the Yes/No answer from the message box.
      confirmedOverride = true;
      DataTypeEditItem renamedOverride = FindItemOverriddenByThis();
      IList<DataTypeEditItem> renamedOverriden = FindItemOverridingThis();
      bool itemOverride = renamedOverride != null && renamedOverride.datatype != null;
      // Being overridden by other items is only reported for an existing item.
      bool itemOverriden = false == IsNew && renamedOverriden != null && renamedOverriden.Count > 0;
      string title = datatype == null ? Resources.DataTypeNewTitle : Resources.DataTypeRenameTitle;

      StringBuilder sb = new StringBuilder();
      // The plain override message is used only when this item does not also get overridden; the
      // combined case is built in the next block.
      if ( itemOverride && false == itemOverriden )
      {
        sb.Append( string.Format( ( datatype == null ? Resources.DataTypeNewDataTypeOverrideMessage :
            Resources.DataTypeRenameDataTypeOverrideMessage ) , "'" + renamedOverride.Name + "' in '" + renamedOverride.locale.Name + "' locale" ) );
      }

      if ( itemOverriden )
      {
        StringBuilder sbTemp = new StringBuilder();
        // Joins the overriding items into one comma-separated list such as "'x' in 'A' locale, 'y'
        // in 'B' locale".
        for ( int i = 0 ; i < renamedOverriden.Count ; i++ )
          if ( i == 0 )
            sbTemp.Append( "'" + renamedOverriden[i].Name + "' in '" + renamedOverriden[i].locale.Name + "' locale" );
          else
            sbTemp.Append( ", '" + renamedOverriden[i].Name + "' in '" + renamedOverriden[i].locale.Name + "' locale" );

        if ( itemOverride )
          sb.Append( string.Format( Resources.DataTypeRenameDataTypeOverrideAndOverriddenMessage , "'" + renamedOverride.Name + "' in '" + renamedOverride.locale.Name + "' locale" , sbTemp.ToString() ) );
        else
          sb.Append( string.Format( Resources.DataTypeRenameDataTypeOverriddenMessage , sbTemp.ToString() ) );
      }

      if ( sb.Length > 0 )
      {
        sb.Append( " " + Resources.DataTypeQuestionMessage );
        confirmedOverride = svcMsgBox.Show( DialogContainer , sb.ToString() , title , MessageBoxButton.YesNo , MessageBoxImage.Warning ) == MessageBoxResult.Yes;
      }

      message = confirmedOverride ? string.Empty : "Deny_To_Override";
      return confirmedOverride;
    }

    /// <summary>
    /// Returns the item this name would override only when its token names differ from this item's,
    /// since a matching token set produces no warning.
    /// </summary>
    private DataTypeEditItem FindItemOverriddenByThis()
    {
      DataTypeEditItem renamedOverriden = QKBLocaleService.FindOverride<DataTypeEditItem>( name , locale , ExistDataTypes );
      if ( renamedOverriden != null && false == IsSame( Tokens , renamedOverriden.Tokens ) )
      {
        return renamedOverriden;
      }

      return null;
    }

    private IList<DataTypeEditItem> FindItemOverridingThis()
    {
      var items = QKBLocaleService.FindAllOverriddenBy<DataTypeEditItem>( name , locale , ExistDataTypes );
      // Drops null entries and entries with the same token set; i is decremented after each
      // RemoveAt so that the element shifted into that slot is checked too.
      for ( int i = 0 ; i < items.Count ; i++ )
      {
        if ( items[i] == null || IsSame( this.Tokens , items[i].Tokens ) )
        {
          items.RemoveAt( i );
          i--;
        }
      }

      return items;
    }

    /// <summary>
    /// Two null or empty lists count as equal and different counts as unequal. Otherwise every name
    /// in first must appear among the non-null names in second, compared case-sensitively, so [a,b]
    /// against [b,a] is the same.
    /// </summary>
    private bool IsSame( IList<IQKBToken> first , IList<IQKBToken> second )
    {
      if ( ( first == null || first.Count == 0 ) && ( second == null || second.Count == 0 ) )
        return true;
      if ( ( ( first != null && second != null && first.Count != second.Count ) ) ||
          ( first == null && second != null && second.Count > 0 ) || ( second == null && first != null && first.Count > 0 ) )
        return false;

      bool found = true;
      var srcItems = second.Where<IQKBToken>( token => token != null ).Select( token => token.Name );
      for ( int i = 0 ; i < first.Count ; i++ )
      {
        if ( srcItems.Contains( first[i].Name ) == false )
        {
          found = false;
          break;
        }
      }
      return found;
    }
    #endregion

    #region IEntity members

    /// <summary>
    /// The identity is the current, possibly unsaved, name.
    /// </summary>
    public string ID
    {
      get { return Name; }
    }

    public string Type
    {
      get { return "DataType"; }
    }

    public string Owner
    {
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }

    public void Reload()
    {
      throw new NotSupportedException();
    }

    public void SaveAs( string newName )
    {
      throw new NotSupportedException();
    }

    #endregion

    #region IOverriddable members

    /// <summary>
    /// The getter fills the cache from the model only while the cache is null. The setter pushes
    /// the value into the model and also raises Information, because that text is derived from it.
    /// </summary>
    public IQKBEntity OverriddenBy
    {
      get
      {
        if ( overriddenBy == null && datatype != null )
          overriddenBy = datatype.OverriddenBy;
        return overriddenBy;
      }
      internal set
      {
        if ( overriddenBy == value )
          return;

        overriddenBy = value;
        if ( datatype != null )
          datatype.OverriddenBy = value;
        FirePropertyChanged( "OverriddenBy" );
        FirePropertyChanged( "Information" );
      }
    }

    public string Information
    {
      get
      {
        string info = null;
        if ( OverriddenBy != null )
          info = string.Format( Resources.DataTypeOverriddenInfoFmt , OverriddenBy.Locale );
        return info;
      }
    }

    #endregion

    /// <summary>
    /// Returns "name,locale" only when both a model and a locale are present, and an empty string
    /// otherwise; the name comes from the model, not from the edited Name.
    /// </summary>
    public override string ToString()
    {
      string text = "";
      if ( datatype != null && locale != null )
        text = string.Format( "{0},{1}" , datatype.Name , Locale.Name );
      return text;
    }
  }
}
