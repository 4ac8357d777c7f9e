/*
 * Base of all queued models: setData loads a network payload and Update applies it. A delay,
 * counted down each frame, can hold a model back.
 */
using System.IO;

namespace model
{
	public abstract class Model
	{	
		protected bool _bImmediatelyRun = true;
		protected bool _bUseGlobalTime;
		protected float _fDelayTime;
		
		public bool m_bCloseBox = true;
		
		public Model Copy()
		{
			return this.MemberwiseClone() as Model;
		}
		
		public bool ImmediatelyRun()
		{
			// Runs at once only when no delay is left and the flag is set.
			return _fDelayTime <= 0.0f && _bImmediatelyRun;
		}
		public abstract bool Update();
		
		public virtual void setData(byte[] pData)
		{
		}
		
		public virtual void setData(MemoryStream stream)
		{
			
		}
		
		/// <summary>
		/// Example: a 0.5 delay minus a 0.2 frame delta leaves 0.3, so this returns false.
		/// </summary>
		public bool UpdateDelayTime()
		{
			if( _bUseGlobalTime )
				_fDelayTime -= MySystemManager.Instance.DeltaTime;
			else
				_fDelayTime -= UnityEngine.Time.deltaTime;
			return _fDelayTime <= 0.0f;
		}
	}
}
