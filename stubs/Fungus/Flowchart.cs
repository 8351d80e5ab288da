// Stand-in for Fungus: a Flowchart holds blocks of commands (Say, Call) built in code, and runs a
// block's commands in order, waiting while a Say is shown until the player goes on.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public abstract class Command
    {
        internal virtual void Execute() { }
        internal virtual bool IsDone => true;
        internal virtual void Finish(Command next) { }
    }

    /// <summary>Shows a text in the SayDialog, in the active Fungus language, and waits.</summary>
    public class Say : Command
    {
        public string Character;
        /// <summary>Text per Fungus language name; English is the standard text for other languages.</summary>
        public Dictionary<string, string> Texts = new Dictionary<string, string>();
        SayDialog dialog;

        public Say(string english, string japanese, string character = null)
        {
            Texts["English"] = english;
            Texts["Japanese"] = japanese;
            Character = character;
        }

        internal string Text => Texts.TryGetValue(Localization.Current, out var t) ? t : Texts["English"];

        internal override void Execute()
        {
            dialog = SayDialog.GetSayDialog();
            dialog.Show(Character, Text);
        }

        internal override bool IsDone => dialog == null || !dialog.waiting;

        // The dialog stays up only when another Say follows.
        internal override void Finish(Command next)
        {
            if (!(next is Say) && dialog != null) dialog.gameObject.SetActive(false);
            dialog = null;
        }
    }

    /// <summary>Sends a method to a target as a message (Fungus's Call Method command).</summary>
    public class Call : Command
    {
        public GameObject Target;
        public string MethodName;

        public Call(GameObject target, string methodName) { Target = target; MethodName = methodName; }

        internal override void Execute()
        {
            if (Target != null) Target.SendMessage(MethodName, SendMessageOptions.RequireReceiver);
        }
    }

    public class Block
    {
        public string BlockName;
        public List<Command> CommandList;
        internal int index = -1;   // the running command, -1 when idle
        internal bool executed;    // the running command has been executed

        public Block(string blockName, params Command[] commands)
        {
            BlockName = blockName;
            CommandList = new List<Command>(commands);
        }
    }

    public class Flowchart : MonoBehaviour
    {
        public List<Block> Blocks = new List<Block>();

        /// <summary>Starts the named block; false when it is missing or already running.</summary>
        public bool ExecuteBlock(string blockName)
        {
            Block block = Blocks.Find(b => b.BlockName == blockName);
            if (block == null)
            {
                Debug.LogError("Block " + blockName + " does not exist");
                return false;
            }
            if (block.index >= 0)
            {
                Debug.Log("Block " + blockName + " is already executing");
                return false;
            }
            block.index = 0;
            block.executed = false;
            Step(block);
            return true;
        }

        void Update()
        {
            foreach (Block b in Blocks.ToArray())
                if (b.index >= 0) Step(b);
        }

        // Runs commands until one waits or the block ends.
        static void Step(Block b)
        {
            List<Command> list = b.CommandList;
            while (b.index >= 0 && b.index < list.Count)
            {
                Command c = list[b.index];
                if (!b.executed)
                {
                    b.executed = true;
                    c.Execute();
                }
                if (!c.IsDone) return;
                c.Finish(b.index + 1 < list.Count ? list[b.index + 1] : null);
                b.index++;
                b.executed = false;
            }
            b.index = -1;
        }
    }
}
