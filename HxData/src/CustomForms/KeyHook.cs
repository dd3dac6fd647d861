using System.ComponentModel;
using System.Windows.Forms;

namespace CustomForms
{
    /// <summary>
    /// Designer component that listens to the keys of the form it is given and raises them again
    /// as its own KeyDown and KeyUp, so the form (with KeyPreview set) sees every key first.
    /// </summary>
    public class KeyHook : Component
    {
        private Form form;

        public KeyHook()
        {
        }

        public KeyHook(IContainer container) : this()
        {
            container.Add(this);
        }

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler KeyUp;

        public Form Form
        {
            get { return form; }
            set
            {
                if (form != null)
                {
                    form.KeyDown -= OnFormKeyDown;
                    form.KeyUp -= OnFormKeyUp;
                }
                form = value;
                if (form != null)
                {
                    form.KeyDown += OnFormKeyDown;
                    form.KeyUp += OnFormKeyUp;
                }
            }
        }

        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            KeyEventHandler handler = KeyDown;
            if (handler != null)
                handler(sender, e);
        }

        private void OnFormKeyUp(object sender, KeyEventArgs e)
        {
            KeyEventHandler handler = KeyUp;
            if (handler != null)
                handler(sender, e);
        }
    }
}
