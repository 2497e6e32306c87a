using System;
using System.Threading;

namespace Telravio.Ui.Base.Helpers;

/// <summary>
/// Guarantees a single running instance using a named mutex.
/// </summary>
public sealed class SingleInstanceGuard : IDisposable
{
	private Mutex? _mutex;

	private bool _disposed;

	/// <summary>True when this process owns the mutex and is the primary instance.</summary>
	public bool IsPrimaryInstance { get; }

	private SingleInstanceGuard(Mutex? mutex, bool isPrimaryInstance)
	{
		_mutex = mutex;
		IsPrimaryInstance = isPrimaryInstance;
	}

	/// <summary>
	/// Attempts to acquire ownership of the named mutex.
	/// </summary>
	/// <param name="mutexName">Stable mutex name.</param>
	/// <param name="bypass">When true, skips the mutex and always reports a primary instance.</param>
	public static SingleInstanceGuard TryAcquire(string mutexName, bool bypass = false)
	{
		if (bypass)
		{
			return new SingleInstanceGuard(null, isPrimaryInstance: true);
		}
		// Requests ownership at creation; createdNew is true only for the process that created the
		// named mutex.
		Mutex mutex = new Mutex(initiallyOwned: true, mutexName, out var createdNew);
		return new SingleInstanceGuard(mutex, createdNew);
	}

	/// <summary>
	/// Idempotent. Only the primary releases the mutex, since other instances never owned it.
	/// </summary>
	public void Dispose()
	{
		if (_disposed)
		{
			return;
		}
		_disposed = true;
		if (_mutex == null)
		{
			return;
		}
		try
		{
			// Release can throw if called from a thread other than the owner; the handle is still
			// disposed.
			if (IsPrimaryInstance)
			{
				_mutex.ReleaseMutex();
			}
		}
		catch (Exception)
		{
		}
		_mutex.Dispose();
		_mutex = null;
	}
}
