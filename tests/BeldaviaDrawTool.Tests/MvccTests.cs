/*
 * Checks TMvccController's undo history, using a command that appends a text to a list and undoes
 * by removing the last item.
 */
using System.Collections.Generic;
using WelmeRex.FW.Mvcc;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    public class MvccTests
    {
        class AppendCommand : IMvccCommand
        {
            readonly List<string> target; readonly string text;
            public AppendCommand(List<string> t, string s) { target = t; text = s; }
            public void Execute() { target.Add(text); }
            public void Undo() { target.RemoveAt(target.Count - 1); }
        }

        [Fact]
        public void UndoRedoFollowHistoryAndNewCommandClearsRedo()
        {
            var doc = new List<string>();
            // UndoNum 2 keeps only the last two commands, here b and c. So three Undo calls remove
            // just those two and leave "a".
            var ctrl = new TMvccController<List<string>>(doc) { UndoNum = 2 };
            ctrl.ExecuteCommand(new AppendCommand(doc, "a"));
            ctrl.ExecuteCommand(new AppendCommand(doc, "b"));
            ctrl.ExecuteCommand(new AppendCommand(doc, "c"));
            ctrl.Undo(); ctrl.Undo(); ctrl.Undo();
            Assert.Equal(new[] { "a" }, doc);   // only UndoNum commands are kept
            ctrl.Redo();
            Assert.Equal(new[] { "a", "b" }, doc);
            // A new command after an Undo empties the redo history.
            ctrl.ExecuteCommand(new AppendCommand(doc, "d"));
            Assert.False(ctrl.IsRedoable);
        }
    }
}
