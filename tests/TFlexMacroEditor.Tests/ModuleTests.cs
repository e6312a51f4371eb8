using System;
using System.Collections.Generic;
using CrtImplementationDetails;
using Xunit;

public unsafe class ModuleTests
{
	private static readonly List<string> calls = new List<string>();

	private static void First()
	{
		calls.Add("first");
	}

	private static void Second()
	{
		calls.Add("second");
	}

	private static void ProcessHandler()
	{
		calls.Add("process");
	}

	private static void Throwing()
	{
		throw new InvalidOperationException("handler");
	}

	// Appends a handler to an exit list as the native half would: encoded, at the list's end. The
	// build gives the lists' delegate*<void>* the type void** (see src/Directory.Build.targets).
	private static void AddExitHandler(ref void** end, delegate*<void> handler)
	{
		void** slot = (void**)Module1.DecodePointer(end);
		*slot = Module1.EncodePointer(handler);
		end = (void**)Module1.EncodePointer(slot + 1);
	}

	[Fact]
	public void LoadRunsEveryInitializer()
	{
		Assert.False(Module1.ShouldInitializeRuntime());
		Assert.True(Module1.IsInitialized());
		Assert.Equal(Progress.Completed, Module1.InitProgress);
		Assert.Equal(1, Module1.ExitHandlerCount);
		Assert.True(Module1.__onexitbegin_m != null && Module1.__onexitbegin_app_domain != null);
		Assert.Equal(32uL, Module1.__exit_list_size_m);
		Assert.NotEqual(0u, Module1.RegisteredMessageId);
		Assert.Equal(Module1.RegisterWindowMessageW(Module1.RegisteredMessageName), Module1.RegisteredMessageId);
	}

	[Fact]
	public void FailingLoadStepReportsItsMessageAndCause()
	{
		int[] initializers = Module1.AppDomainInitializers;
		try
		{
			// A token that resolves to nothing fails the per-appdomain step.
			Module1.AppDomainInitializers = new[] { 0x06FFFFFF };
			ModuleLoadException failure = Assert.ThrowsAny<ModuleLoadException>(() => Module1.LoadModule());
			Assert.IsNotType<ModuleLoadExceptionHandlerException>(failure);
			Assert.Equal("The C++ module failed to load during appdomain initialization.\n", failure.Message);
			Assert.NotNull(failure.InnerException);
			Assert.True(Module1.__onexitbegin_app_domain == null);
			// When the cleanup fails too, both exceptions are kept.
			Module1._initatexit_app_domain();
			AddExitHandler(ref Module1.__onexitend_app_domain, &Throwing);
			ModuleLoadExceptionHandlerException nested = Assert.Throws<ModuleLoadExceptionHandlerException>(() => Module1.LoadModule());
			Assert.Equal(failure.InnerException.GetType(), nested.InnerException.GetType());
			Assert.Equal("handler", nested.NestedException.Message);
		}
		finally
		{
			Module1.AppDomainInitializers = initializers;
			Module1._initatexit_app_domain();
		}
	}

	[Fact]
	public void UnloadRunsExitHandlersOnceNewestFirst()
	{
		calls.Clear();
		AddExitHandler(ref Module1.__onexitend_app_domain, &First);
		AddExitHandler(ref Module1.__onexitend_app_domain, &Second);
		AddExitHandler(ref Module1.__onexitend_m, &ProcessHandler);
		try
		{
			ModuleUninitializer._ModuleUninitializer.Uninitialize(null, EventArgs.Empty);
			Module1.OnProcessUnload(null, EventArgs.Empty);
			Assert.Equal(new[] { "second", "first", "process" }, calls);
			Assert.False(Module1.IsInitialized());
			Assert.True(Module1.ShouldInitializeRuntime());
			Assert.False(Module1.HasCookie());
		}
		finally
		{
			// A new load undoes the unload, as it would in a new process.
			Module1.LoadModule();
		}
		Assert.True(Module1.IsInitialized());
		Assert.Equal(0, Module1.ShutdownStarted);
	}

	[Fact]
	public void LockObjectLivesWhileTheDepthIsAboveZero()
	{
		void* cookie = Module1.ManagedHandleCookie;
		int depth = Module1.LockDepth;
		Module1.ManagedHandleCookie = null;
		Module1.LockDepth = 0;
		try
		{
			Assert.True(Module1.AcquireLockDepth());
			object lockObject = Module1.GetLockObject();
			Assert.True(Module1.AcquireLockDepth());
			Assert.Same(lockObject, Module1.GetLockObject());
			Assert.True(Module1.TryEnterLock());
			Assert.True(Module1.TryExitLock());
			Module1.ReleaseLockDepth();
			Assert.True(Module1.HasCookie());
			Module1.ReleaseLockDepth();
			Assert.False(Module1.HasCookie());
			Assert.True(Module1.ManagedHandleCookie == null);
			Assert.False(Module1.TryEnterLock());
		}
		finally
		{
			Module1.ManagedHandleCookie = cookie;
			Module1.LockDepth = depth;
		}
	}

	[Fact]
	public void ResolveMethodPointerCallsTheTokensMethod()
	{
		int token = Module1.Tokens(nameof(Module1.MaxLongValue))[0];
		Assert.Equal(long.MaxValue, ((delegate*<long>)Module1.ResolveMethodPointer((delegate*<void*>)token))());
	}

	[Fact]
	public void ValueHelpersOrderExchangeAndCombine()
	{
		// Min and Max point at the smaller or larger value, and at the left one on a tie.
		int three = 3, five = 5, otherFive = 5;
		Assert.True(Module1.Min(&five, &three) == &three && Module1.Max(&three, &five) == &five);
		Assert.True(Module1.Min(&five, &otherFive) == &five && Module1.Max(&five, &otherFive) == &five);
		ulong one = 1, top = ulong.MaxValue, otherOne = 1;
		Assert.True(Module1.Min(&top, &one) == &one && Module1.Max(&one, &top) == &top);
		Assert.True(Module1.Min(&one, &otherOne) == &one && Module1.Max(&one, &otherOne) == &one);
		// Less orders unsigned values.
		Assert.True(Module1.Less((std.ec*)null, &one, &top));
		Assert.False(Module1.Less((std.ec*)null, &top, &one));
		// Exchange stores the new value and returns the old one; Swap exchanges two values.
		byte first = 0, second = 0;
		byte* held = &first;
		void* replacement = &second;
		Assert.True(Module1.Exchange(&held, &replacement) == &first && held == &second);
		sbyte left = -1, right = 2;
		Module1.Swap(&left, &right);
		Assert.Equal((sbyte)2, left);
		Assert.Equal((sbyte)-1, right);
		// BitOr combines the bits, and ToByteValue reads them back.
		Assert.Equal((byte)0x05, Module1.ToByteValue(Module1.BitOr((std.@byte)0x01, (std.@byte)0x04)));
	}
}
