/*
 * A callback object that also exposes the ICallBack it works through.
 */
namespace BusinessFramework.Contracts.Utils.Processing;

public interface IClassWithCallBack : ICallBack
{
	ICallBack CallBack { get; }
}
