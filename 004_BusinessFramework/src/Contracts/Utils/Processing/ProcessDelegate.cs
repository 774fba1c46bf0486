/*
 * Delegate shapes for work that takes loose arguments, a progress callback, or both.
 */
namespace BusinessFramework.Contracts.Utils.Processing;

public delegate void ProcessDelegate(params object[] args);
public delegate void ProcessCallBackDelegate(ICallBack callback);
public delegate void ProcessCallBackWithArgsDelegate(ICallBack callback, params object[] args);
