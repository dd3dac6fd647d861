/*
 * Runs a licence login loop that prompts for credentials up to four times and checks them with a
 * remote web service, unless the external server interface flag is set. If the remote check fails
 * or is skipped, it falls back to the subclass's ValidUser. It stops on the first valid login, or
 * sets cancel when the user cancels the prompt, declines a retry, or uses up all attempts.
 */
using System;

using System.ServiceModel;
using System.Windows.Forms;

abstract class LoginGateBase
{
    public void ShowLoginDialog(IWin32Window owner, out bool cancel)
    {
        var attempt=0;
        const int maxAttempts=4;
        cancel = false;
        do
        {
            attempt++;
            var isFirstAttempt = attempt == 1;

            var isValid = false;
            var details = CredentialStore.PromptForCredentials(owner, MainWindow.LicenceKeyCaption, true,true, isFirstAttempt);
            // Cancelling the prompt ends the loop with cancel set. Results other than OK or Cancel
            // go back to the prompt with no message, but they still use up an attempt.
            if (details == DialogResult.Cancel)
            {
                cancel = true;
                break;
            }


            if (details == DialogResult.OK)
            {
                isValid = false;

                try
                {
                    if (false == MainWindow.ExternalServerInterface)
                    {
                        using (var pg_client = new IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient(
                            BindingFactory.CreateBinding(AppSettings.SecureBinding), MainWindow.SecondaryEndpoint))
                        {
                            var user_valid= pg_client.ValidUser(CredentialStore.Instance.Username, CredentialStore.Instance.GetPassword());
                            pg_client.Close();
                            if( user_valid )isValid=true;
                        }//end using
                    }
                }
                catch (Exception exc)
                {
                    // A service failure is reported and leaves isValid false, so the local
                    // ValidUser check still runs.
                    ErrorReporter.ReportExceptionWithSubject(exc, "Web Services request for User Licence");
                }

                if (!isValid)
                {
                    isValid = ValidUser(CredentialStore.Instance.Username, CredentialStore.Instance.GetPassword());
                }
                
                if (isValid )
                {
                    break;
                }
                
                
                // Attempts 1 to 3 offer Retry or Cancel. The fourth failure shows a final notice
                // and forces cancel.
                if (attempt < maxAttempts)
                {
                    var res=MessageBox.Show(owner,"Licence key or password incorrect. Try again.", "Licence Details Check", MessageBoxButtons.RetryCancel);
                    if(res== DialogResult.Cancel)
                    {
                        cancel = true;
                    }
                }else
                {
                    MessageBox.Show(owner,"Onscreen details have been updated with most recent licence. If they are still incorrect they will not be saved.","Licence Details Check",MessageBoxButtons.OK);
                    cancel = true;
                }
            }//end if details == dialogresult
            // While cancel is false, continue goes back to the always-true loop condition and
            // prompts again.
            if (!cancel) continue;
            break;
        }while(true);
    }

    protected abstract bool ValidUser(string userName,string password);
    public abstract bool IsAuthorized(string key);
}
