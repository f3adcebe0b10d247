using System.Windows.Forms;

namespace Torlafen.Plugins
{
    /// <summary>
    /// Delegat pro obsluhu udalosti.
    /// </summary>
    public delegate void FormMessageHandler(Form sender, FormMessageArgs args);
}

namespace Torlafen.Plugins
{
    /// <summary>
    /// A message from one form to another, or to the main form (target 0). The target is built by
    /// GetId from a module (or message group) id in the high word and a form (or message) id in the
    /// low word; GetIdModule takes the module back out.
    /// </summary>
    public class FormMessageArgs : System.EventArgs
    {
        public FormMessageArgs(object index, EFormMessageType messageType, uint formSource, uint formTarget)
            : this(index, messageType, formSource, formTarget, null, true)
        {
        }

        public FormMessageArgs(object index, EFormMessageType messageType, uint formSource, uint formTarget, object param)
            : this(index, messageType, formSource, formTarget, param, true)
        {
        }

        public FormMessageArgs(object index, EFormMessageType messageType, uint formSource, uint formTarget, object param, bool activateTarget)
        {
            Index = index;
            MessageType = messageType;
            FormSource = formSource;
            FormTarget = formTarget;
            Params = param;
            ActivateTarget = activateTarget;
        }

        /// <summary>Target id of form (or message) idForm of module (or group) idModule.</summary>
        public static uint GetId(ushort idModule, ushort idForm)
        {
            return ((uint)idModule << 16) | idForm;
        }

        /// <summary>Module (or group) id of a target id built by GetId.</summary>
        public ushort GetIdModule(uint idTarget)
        {
            return (ushort)(idTarget >> 16);
        }

        public object Index { get; private set; }

        public EFormMessageType MessageType { get; private set; }

        public uint FormSource { get; private set; }

        public uint FormTarget { get; private set; }

        public object Params { get; set; }

        /// <summary>Whether the target form is shown/activated when the message opens it.</summary>
        public bool ActivateTarget { get; set; }

        /// <summary>When set, the message reaches the target only if the form already exists.</summary>
        public bool OnlyExistingForms { get; set; }

        /// <summary>Command number of a global (target 0) command message.</summary>
        public int Command { get; set; }
    }
}
