namespace Xceed.Utils.Streams
{
	// This interface must be implemented by all classes implementing a checksum
	//  algorithm.
	//
	internal interface IChecksumAlgorithm
	{
		// if you wish to calculate checksum of only a subset of buffer
		//
		uint CalculateChecksum( uint previousChecksum, byte[] buffer, int offset, int count );

	}
}
