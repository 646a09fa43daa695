/*
 * Base for monitor commands: subclasses implement updateCommand and runCommand, and IsRuning is a
 * plain flag that callers set and read.
 */
namespace draribex.InternetMonitor.MonitorCommands;

using System;
	public abstract class MonitorCommand
	{
        private bool theIsRuning = false;
        public abstract void updateCommand(String ntype);
        public abstract void runCommand();
        public bool IsRuning 
		{
			get
			{
				return theIsRuning;
			}
			set
			{
				this.theIsRuning = value;
			}
		}
	}
