/*
 * Passes bytes through to an inner stream while feeding them to a HashAlgorithm, so a hash can
 * trail the data. On the write side, Write forwards and hashes each block, and WriteFinalHash
 * appends the first hashLength bytes of the finished hash. On the read side, Read always holds
 * back the latest hashLength bytes in hashBuffer, because until the inner stream ends they may be
 * the trailing hash. At the end they stay in the buffer, the hash is finalized over everything
 * before them, and IsHashValid compares the two.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Hashing
{
	/// <summary>
	/// Stream that hashes the data passing through it.
	/// </summary>
	class HashingStream : Stream
	{
		public HashingStream(Stream stream, int maxHashLength, HashAlgorithm hashAlgorithm)
		{
			innerStream = stream;
			if (hashAlgorithm == null) {
				this.sha256 = new MD5CryptoServiceProvider();
				sha256.Initialize();
			} else {
				this.sha256 = hashAlgorithm;
			}
			
			{
				// 0 keeps the full digest; otherwise the digest is truncated, e.g. HashSize 128
				// gives 16 bytes and maxHashLength 2 cuts that to 2. Writer and reader must agree
				// on it, since it sets how many trailing bytes Read holds back.
				if (maxHashLength == 0) {
					this.hashLength = sha256.HashSize / 8;
				} else {
					this.hashLength = Math.Min(sha256.HashSize / 8, maxHashLength);
				}
			}
			
			this.hashBuffer = new byte[this.hashLength];
			this.bufferedCount = 0;
		}
		
		/// <summary>
		/// Finishes the hash and appends it to the inner stream.
		/// </summary>
		public void WriteFinalHash()
		{
			// An empty final block closes the hash without adding data, making sha256.Hash
			// readable; call after the last Write, since later writes land behind the hash.
			byte[] empty = new byte[0];
			sha256.TransformFinalBlock(empty, 0, 0);
			innerStream.Write(sha256.Hash, 0, hashLength);
		}
		
		/// <summary>
		/// See <see cref="WriteFinalHash"/>. Compares the hash read
		/// from the end of the stream with the computed one.
		/// </summary>
		public bool IsHashValid()
		{
			// True only when exactly hashLength trailing bytes were collected, which happens once
			// Read has hit the end of the inner stream and finalized the hash; shorter input
			// yields false.
			if (bufferedCount == hashLength) {
				for (int i = 0; i != hashLength; ++i) {
					if (this.hashBuffer[i] != sha256.Hash[i]) {
						return false;
					}
				}
				return true;
			}
			return false;
		}
		
        #region Public interface overrides
        public override bool CanRead
        {
        	get { return innerStream.CanRead; }
        }
        public override bool CanSeek
        {
        	get { return false; }
        }
        public override bool CanWrite
        {
        	get { return innerStream.CanWrite; }
        }
        public override void Flush()
        {
        	innerStream.Flush();
        }
        public override long Length
        {
        	get { return innerStream.Length; }
        }
        public override long Position
        {
        	get { return innerStream.Position; }
        	set { throw new ApplicationException("Can not set position of inner data stream."); }
        }
        public override long Seek(long offset, SeekOrigin origin)
        {
        	throw new InvalidOperationException("Can't set position."); }
        public override void SetLength(long value)
        {
        	throw new InvalidOperationException("Can't validate and set length."); }
        public override void Write(byte[] buffer, int offset, int count)
        {
        	this.innerStream.Write(buffer, offset, count);
        	HashBlock(buffer, offset, count);
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
        	if (endReached) {
        		return 0;
        	}
        	
        	int copyFromBuffLen = Math.Min(count, this.bufferedCount);
        	Array.Copy(this.hashBuffer, 0, buffer, offset, copyFromBuffLen);
        	if (copyFromBuffLen < this.bufferedCount) {
        		this.bufferedCount -= copyFromBuffLen;
        		Array.Copy(this.hashBuffer, copyFromBuffLen, this.hashBuffer, 0, this.bufferedCount);
        	} else {
        		this.bufferedCount = 0;
        	}
        	
        	// -1 means the inner stream was not read because hashBuffer served the whole request,
        	// so the refill below still runs; 0 means the inner stream has ended and skips it.
        	int bytesRead = -1;
        	if (copyFromBuffLen < count) {
        		bytesRead = this.innerStream.Read(buffer, offset + copyFromBuffLen, count - copyFromBuffLen);
        		copyFromBuffLen += bytesRead;
        	}
        	
        	if (bytesRead != 0) {
        		this.bufferedCount += readAll(this.hashBuffer, this.bufferedCount, this.hashLength - this.bufferedCount);
        	}

        	// A short refill means the input has ended, so its last hashLength bytes are the hash.
        	// Example with hashLength 16: 16 bytes come from hashBuffer, the inner Read adds 4 and
        	// the refill 0, so copyFromBuffLen is 20; cipherLen is 16, those 16 move into
        	// hashBuffer, and 4 data bytes are hashed and returned.
        	if (this.bufferedCount < this.hashLength) {
				// we don't want to copy the cipher text that has slipped
				// into the output buffer because we retrieved less bytes
				// than the hashBuffer length.
				int cipherLen = Math.Min(copyFromBuffLen, this.hashLength - this.bufferedCount);
				Array.Copy(this.hashBuffer, 0, this.hashBuffer, cipherLen, this.bufferedCount);
				copyFromBuffLen -= cipherLen;
        		Array.Copy(buffer, offset + copyFromBuffLen, this.hashBuffer, 0, cipherLen);
				this.bufferedCount += cipherLen;
				this.endReached = true;
				this.sha256.TransformFinalBlock(buffer, offset, copyFromBuffLen);
			} else {
				HashBlock(buffer, offset, copyFromBuffLen);
			}
			return copyFromBuffLen;
        }
        #endregion
        
        // read until we have the specified amount of bytes,
        // or until there not more data available (EOF).
        private int readAll(byte[] pData, int pos, int iDesired)
        {
			// Loops because one Read may return fewer bytes than asked; it stops early only on a 0
			// result, i.e. at end of stream.
			int curLen = 0;
			int len;
			do {
				len = this.innerStream.Read(pData, pos + curLen, iDesired - curLen);
				curLen += len;
			} while (len != 0 && curLen < iDesired);
	       	return curLen;
        }

        protected void HashBlock(byte[] buffer, int offset, int count)
        {
        	this.sha256.TransformBlock(buffer, offset, count, buffer, offset);
        }
		
		protected int hashLength;
		private HashAlgorithm sha256;
		protected Stream innerStream;
		protected byte[] hashBuffer; 
		protected int bufferedCount; // length of buffer actually filled with data
		protected bool endReached;
	}
}
