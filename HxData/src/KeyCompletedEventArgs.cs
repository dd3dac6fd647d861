using System; using System.CodeDom.Compiler; using System.ComponentModel;
#pragma warning disable 1591

/// <summary>
/// Completion event result handler.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class KeyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] resultsField;
    
    internal KeyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.resultsField = results;
    }
    
    static KeyCompletedEventArgs() {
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
#pragma warning restore 1591
