using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// The types that the module's start-up and shut-down use.
namespace CrtImplementationDetails
{
	/// <summary>
	/// How far a start-up or shut-down step has come.
	/// </summary>
	internal enum Progress
	{
		NotStarted,
		Completed
	}

	/// <summary>
	/// How far the native start-up has come, which decides whether it must still run.
	/// </summary>
	internal enum __scrt_native_startup_state
	{
		uninitialized,
		initialized
	}

	/// <summary>
	/// The state of one module load. Its first 8 bytes hold the GCHandle of the current step's error
	/// message.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct LanguageSupport
	{
	}

	/// <summary>
	/// A failure to load the module, with the message of the step that failed.
	/// </summary>
	internal class ModuleLoadException : Exception
	{
		internal ModuleLoadException(string message)
			: base(message)
		{
		}

		internal ModuleLoadException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	/// <summary>
	/// A load failure whose cleanup failed too: the inner exception is the load's cause, and
	/// NestedException the cleanup's.
	/// </summary>
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		internal readonly Exception NestedException;

		internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}
	}

	/// <summary>
	/// Calls the module's shut-down handlers when the process exits or the domain unloads: each
	/// once, newest first.
	/// </summary>
	internal class ModuleUninitializer
	{
		internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private readonly Stack<EventHandler> handlers = new Stack<EventHandler>();

		private ModuleUninitializer()
		{
			AppDomain.CurrentDomain.ProcessExit += Uninitialize;
			AppDomain.CurrentDomain.DomainUnload += Uninitialize;
		}

		internal void AddHandler(EventHandler handler)
		{
			lock (handlers)
			{
				handlers.Push(handler);
			}
		}

		internal void Uninitialize(object sender, EventArgs e)
		{
			// Each handler is taken off before it runs, so a second event calls it no more.
			while (true)
			{
				EventHandler handler;
				lock (handlers)
				{
					if (handlers.Count == 0)
					{
						return;
					}
					handler = handlers.Pop();
				}
				handler(sender, e);
			}
		}
	}

	/// <summary>
	/// A class of this module, whose module resolves the initializers' metadata tokens.
	/// </summary>
	internal class ThisModule
	{
	}
}
