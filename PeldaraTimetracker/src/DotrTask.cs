/*
 * A field holder for one task, mirroring the Task table's columns, with UserName standing for
 * Owner.
 */
using System;

namespace Peldara.Timetracker {
	/// <summary>
	/// Summary description for DotrTask.
	/// </summary>
	public class DotrTask {

		internal string UserName;
		internal string Project;
		internal string Activity;

		internal DateTime Start;
		internal DateTime Stop;

		internal string Title;
		internal string Desc;

		internal char Auto ;

		internal DotrTask() {}
	}
}
