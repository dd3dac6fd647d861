/*
 * Runs a sign-in loop that shows the credential prompt, checks the entered user name and password,
 * and repeats until validation succeeds, the user cancels or four attempts have failed. The
 * outcome is returned through the cancel out parameter, which ends true on cancel or lockout and
 * false on success. Validation first tries the remote service client, but only when offline mode
 * is set. If that gives no positive answer or throws, it falls back to the abstract ValidUser that
 * a subclass supplies.
 */
using System;
using System.Windows.Forms;
using IxdeTec;
using IxdeTec.HxSizingProgramIOService;
using System.ServiceModel.Channels;

abstract class LoginPromptBase
{
    #region Methods

    /// <summary>
    ///Displays the sign-in form until the user is validated, the sign-in is cancelled or the attempts are used up
    /// </summary>
    public void PromptForLogin(IWin32Window sender, out bool cancel)
    {
        bool useSignin;
        int failureCount;
        // With failureCount starting at 1, the fourth failed attempt takes the lockout branch, so
        // at most four prompts are shown.
        int maximumAttempts = 4;
        cancel = false;
        // The loop has no exit condition of its own. It ends only through a break on cancel,
        // success or lockout, and failureCount rises each time the prompt is shown again.
        for (failureCount = 1; ; failureCount++)
        {
            // Only the first prompt passes true for this flag. Every retry passes false.
            useSignin = (failureCount == 1);
            DialogResult status = CredentialStore.PromptCredentials(sender, MainForm2.LicenseStatusText, true, true, useSignin);

            #region Cancel

            if (status == DialogResult.Cancel)
            {
                cancel = true;
                break;
            }

            #endregion
            // A result that is neither Cancel nor OK skips validation and loops, which still uses
            // up one attempt.
            if (status == DialogResult.OK)
            {
                #region Validate with Attest Service
                // The flag starts false, so if offline mode is off or the service call throws, the
                // fallback check below decides.
                bool valid=false;
                try
                {
                    if (MainForm2.IsOfflineMode == true)
                    {
                        //Use our service
                        using (HxSizingProgramIOClient _HxSizingProgramIOClient = new HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding), MainForm2.SecondaryEndpoint))
                        {
                            bool serviceValid = _HxSizingProgramIOClient.ValidUser(CredentialStore.SharedInstance.UserName, CredentialStore.SharedInstance.GetPassword());
                            _HxSizingProgramIOClient.Close();
                            if (serviceValid == true)
                                valid = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A service failure is only reported. It does not end the loop, and control
                    // falls through to the ValidUser check.
                    ErrorReporter.Report(ex, "HEAT Attest Service");
                }
                #endregion

                // The subclass check runs whenever the service did not confirm the user, including
                // after an exception.
                if (valid == false)
                {
                    valid = ValidUser(CredentialStore.SharedInstance.UserName, CredentialStore.SharedInstance.GetPassword());
                }
                #region Authorize
                if (valid == true)
                {
                    break;
                }
                else
                {
                    // Attempts 1 to 3 offer Retry or Cancel. Choosing Retry goes back to the top
                    // of the loop and prompts again.
                    if (failureCount < maximumAttempts)
                    {
                        
                        DialogResult result = System.Windows.Forms.MessageBox.Show(sender, Program.LanguageResource.GetString("UserSignInRetryMessage"), Program.LanguageResource.GetString("AccessDeniedHeader"), MessageBoxButtons.RetryCancel);

                        if (result == DialogResult.Cancel)
                        {
                            cancel = true;
                            break;
                        }
                    }
                    else
                    {
                        // On the fourth failure the user gets an OK-only notice, and cancel is set
                        // so the caller treats sign-in as abandoned.
                        System.Windows.Forms.MessageBox.Show(sender, Program.LanguageResource.GetString("UserMaximumLogInAttemptsMessage"), Program.LanguageResource.GetString("AccessDeniedHeader"), MessageBoxButtons.OK);
                        cancel = true;
                        break;
                    }
                }
                #endregion
            }
        }
    }
    
    /// <summary>
    /// Subclasses supply the local credential check that is used when the service does not validate
    /// the user.
    /// </summary>
    protected abstract bool ValidUser(string userName, string password);

    #endregion
    public abstract bool CheckUserName(string userName);
}
