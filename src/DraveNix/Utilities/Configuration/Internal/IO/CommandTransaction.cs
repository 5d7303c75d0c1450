/*
 * Records commands that executed successfully and finishes them as a group. Commit calls Commit on
 * each recorded command in execution order, and Rollback calls Rollback on each in reverse order.
 * Both methods take and clear the list first, so a second call does nothing. Disposing the
 * transaction commits whatever is still recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraveNix.Utilities.Configuration.Internal.IO {
    internal class CommandTransaction : Disposable {
        private readonly IList<ITransactionalCommand> commands = new List<ITransactionalCommand>();

        public bool Execute(ITransactionalCommand command) {
            // A null, already-recorded or failed command is not recorded and returns false, so it
            // is never committed or rolled back.
            if((command == null) || commands.Contains(command) || (!command.Execute())) {
                return false;
            }
            commands.Add(command);
            return true;
        }

        public void Commit() {
            var commands = PopCommands();
            if(commands == null) {
                return;
            }
            foreach(var i in commands) {
                i.Commit();
            }
        }

        public void Rollback() {
            var commands = PopCommands();
            if(commands == null) {
                return;
            }
            foreach(var i in commands.Reverse()) {
                i.Rollback();
            }
        }

        protected override void ProcessDispose(bool disposing) {
            base.ProcessDispose(disposing);
            // Disposal commits anything left, so callers that want undo must call Rollback before
            // disposing.
            Commit();
        }

        private IList<ITransactionalCommand> PopCommands() {
            if(commands.Count <= 0) {
                return null;
            }
            // The list is copied and then cleared, so it is empty even if a command's Commit or
            // Rollback throws part way through.
            var result = commands.ToList();
            commands.Clear();
            return result;
        }
    }
}
