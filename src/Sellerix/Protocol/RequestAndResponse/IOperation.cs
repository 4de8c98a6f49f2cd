namespace Sellerix.Protocol.RequestAndResponse
{
	/// <summary>
	/// An operation's code with its serialized response and changed properties.
	/// </summary>
	public interface IOperation
	{
		byte OperationCode { get; set; }

		void SetResponse(byte[] bytes);

		void SetChanged(byte[] bytes);
	}
}
