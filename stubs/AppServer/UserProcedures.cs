using Torlafen.ASDatabaseMgr;
using Torlafen.SrvTools;

namespace AppServerStandIn
{
    /// <summary>
    /// The server's own database manager (008 DatabaseMgr), through which the stand-in makes and
    /// changes users as the server does: its message handler runs createDBUser / modDBUser of the
    /// user's database over its SQL settings (SrvAddr, ConnLogin, ConnPass: 4000-4002) and fills in
    /// the status, the procedure's return code and the new id. Its Start (licence, data threads) is
    /// not run here: the stand-in hands it only the requests of clients past its own licence check.
    /// </summary>
    class UserProcedures : DatabaseMgr
    {
        public UserProcedures() : base(null)
        {
        }

        /// <summary>Runs Msg.ADD_USER or Msg.MOD_USER as the server's message thread runs it.</summary>
        public UserDbData Run(Msg msg, UserDbData user)
        {
            DoNextMsg(new MsgBox(msg, new object[] { null, user }));
            return user;
        }

        public void SetConfig(uint id, string value)
        {
            ((Config<string>)GetConfigList().Find(c => c.ID == id)).Value = value;
        }
    }
}
