using System; using System.CodeDom.Compiler; using System.ComponentModel;

/// <summary>
/// Completion event result handler.
/// </summary>
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
public class NameCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] resultsField;
    
    internal NameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.resultsField = results;
    }
    
    static NameCompletedEventArgs() {
        CachedAssemblyResolver.RegisterResolver();
    }
    
    /// <remarks/>
    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.resultsField[0]));
        }
    }
}
