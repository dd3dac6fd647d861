/*
 * Event data carrying one message string, empty unless a message is passed.
 */
using System;
using System.Windows.Forms;

public class MessageEventArgs : System.EventArgs
{
    public string Message = string.Empty;
    public MessageEventArgs() : base()
    {

    }
    public MessageEventArgs(string message)
    {
        Message = message;
    }
}
