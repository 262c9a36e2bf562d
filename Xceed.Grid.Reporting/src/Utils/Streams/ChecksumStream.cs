/*
 * Wraps another stream and keeps a running checksum of every byte passing through it, using the
 * supplied algorithm. Reads feed in the bytes the inner stream returns, and writes feed in the
 * bytes before forwarding them. With no inner stream, writes only update the checksum. When a read
 * returns no bytes, the running value is compared with the expected checksum and a mismatch
 * throws. The running value starts at 0 and seeking is not supported.
 */
using System;
using System.IO;

namespace Xceed.Utils.Streams
{
    internal class ChecksumStream : System.IO.Stream
    {
        private System.IO.Stream m_innerStream = null;
        private uint m_checksum;
        private uint m_expectedChecksum;
        private IChecksumAlgorithm m_algorithm;
		
        public ChecksumStream() : this( null, null, 0 )
        {
        }

		public ChecksumStream( IChecksumAlgorithm algorithm ) : this( null, algorithm, 0 )
		{
		}

        public ChecksumStream(System.IO.Stream inner, IChecksumAlgorithm algorithm ) : this( inner, algorithm, 0 )
        {
        }

        public ChecksumStream( System.IO.Stream inner, IChecksumAlgorithm algorithm, int expectedChecksum )
        {
            m_innerStream = inner;
			m_algorithm = algorithm;
            // An expected value of 0 turns off the end-of-data check in Read.
            m_expectedChecksum = (uint)expectedChecksum;
		}

		public override bool CanRead
		{
			get
			{
                // Without an inner stream the wrapper cannot read but reports writable, and Length
                // and Position read 0.
                if( m_innerStream != null )
                {
				    this.CheckIfDisposed();
                    return m_innerStream.CanRead;
                }

                return false;
			}
		}

		public override bool CanSeek
		{
			get
			{
				this.CheckIfDisposed();

				return false;
            }
		}

		public override bool CanWrite
		{
			get
			{
                if( m_innerStream != null )
                {
                    this.CheckIfDisposed();
                    return m_innerStream.CanWrite;
                }

                return true;
			}
		}

		public override long Length
		{
			get
			{
                if( m_innerStream != null )
                {
				    this.CheckIfDisposed();

				    return m_innerStream.Length;
			    }

                return 0;
            }
		}

		public override long Position
		{
			get
			{
                if( m_innerStream != null )
                {
				    this.CheckIfDisposed();

				    return m_innerStream.Position;
                }

                return 0;
            }
			set
			{
				this.CheckIfDisposed();
			}
		}

        /// <summary>
        /// Setting this between operations lets a caller seed or restart the running value that the
        /// next read or write continues from.
        /// </summary>
        public int Checksum
		{
			get
			{
				return (int)m_checksum;
			}
			set
			{
                m_checksum = (uint)value;
            }
		}

		public int ExpectedChecksum
		{
			get
			{
				return (int)m_expectedChecksum;
			}
			set
			{
				this.CheckIfDisposed();

                m_expectedChecksum = (uint)value;
            }
		}

		public override void Flush()
		{
            if( m_innerStream != null )
            {
				this.CheckIfDisposed();

				m_innerStream.Flush();
			}
		}

		public override long Seek( long offset, System.IO.SeekOrigin origin )
		{
			this.CheckIfDisposed();

			throw new System.NotSupportedException( "A ChecksumStream object is not seekable." );
		}

		public override void SetLength( long value )
		{
            if( m_innerStream != null )
            {
				this.CheckIfDisposed();

				m_innerStream.SetLength( value );
			}
		}

		public override int Read( byte[] buffer, int offset, int count )
		{
			this.CheckIfDisposed();

			if( this.CanRead == false )
				throw new System.NotSupportedException( "The ChecksumStream object does not support reading." );

			if( buffer == null )
				throw new ArgumentNullException( "buffer" );

			// The inner stream is non-null here, because CanRead returns true only when an inner
			// stream exists.
			int bytesread = m_innerStream.Read( buffer, offset, count );

			// Only the bytes actually returned are fed in, starting at offset, so a short read
			// does not mix stale buffer contents into the checksum.
			if( bytesread > 0 )
			{
				if( m_algorithm != null )
				{
					m_checksum = m_algorithm.CalculateChecksum( m_checksum, buffer, offset, bytesread );
				}
			}
			else
			{
				// A zero-byte read counts as end of data. The check runs on every such read and is
				// skipped when no expected value was given.
				if( ( m_expectedChecksum != 0 ) && ( m_checksum != m_expectedChecksum ) )
					throw new System.IO.IOException( "The checksum for the data read from the stream does not match the expected checksum." );
			}

			return ( bytesread );
		}

		public override void Write( byte[] buffer, int offset, int count )
		{
			this.CheckIfDisposed();

			if( this.CanWrite == false )
				throw new System.NotSupportedException( "The ChecksumStream object does not support writing." );

			if( buffer == null )
				throw new ArgumentNullException( "buffer" );

            // The checksum is updated before the inner write, so the bytes count toward it even if
            // the inner write then throws.
            if( ( count > 0 ) && ( m_algorithm != null ) )
            {
                m_checksum = m_algorithm.CalculateChecksum( m_checksum, buffer, offset, count );
            }

            if( m_innerStream != null )
            {
			    m_innerStream.Write( buffer, offset, count );
            }
        }

        /// <summary>
        /// Has no body, so every call to it returns at once.
        /// </summary>
        private void CheckIfDisposed()
        {
        }
    }
}
