using UnityEngine;

public class NetworkInterpolatedTransform : MonoBehaviour
{
	/// <summary>
	/// Remote copies are shown this many seconds (0.1 = 100 ms) in the past, so two received states
	/// usually surround the playback time.
	/// </summary>
	public double interpolationDelay = 0.1;
	
	// Store stats on the network state. 20 buffers is at least a second.
	private gameState[] bufferedGameStates = new gameState[20];
	/// <summary>
	/// Count of valid slots, from 0 to 20. Slots beyond it still hold default states.
	/// </summary>
	private int usedBufferedGameStates;
	
	private Transform myTransform;
	
	private void Awake() {
		myTransform = transform;	
	}

	internal struct gameState{
		internal double timeStamp;
		
		internal Vector3 position;
		internal Quaternion rotation;
	}

	private void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info){		
		if (stream.isWriting){
			// The owner sends its world position and rotation on every serialization.
			Vector3 syncPosition = myTransform.position;
			Quaternion syncRotation = myTransform.rotation;
			
			stream.Serialize(ref syncPosition);
			stream.Serialize(ref syncRotation);
		}else{
			Vector3 syncPosition = Vector3.zero;
			Quaternion syncRotation = Quaternion.identity;
			
			stream.Serialize(ref syncPosition);
			stream.Serialize(ref syncRotation);
			
			// Shift the buffer sideways, deleting state 20
			for (int i=bufferedGameStates.Length-1;i>0;i--)
			{
				// Slot 0 is always the latest arrival. Order is by arrival, not by timestamp.
				bufferedGameStates[i]=bufferedGameStates[i-1];
			}

			// Record current state in slot 0
			gameState state;
			state.timeStamp=info.timestamp;

			state.position = syncPosition;
			state.rotation = syncRotation;

			bufferedGameStates[0]=state;

			// Increment state count but never exceed buffer size
			usedBufferedGameStates=Mathf.Min(usedBufferedGameStates + 1, bufferedGameStates.Length);
		}
	}

	// This only runs on the client
	private void Update(){
		// This is the target playback time of the remote object
		double interpolationTime = Network.time - interpolationDelay;

		// Use interpolation if network state buffer has data. If newest data timestamp
		// is older than interpolation time. 
		if (bufferedGameStates[0].timeStamp>interpolationTime)
		{
			// Walks from newest to oldest and stops at the first state at or before playback time,
			// or at the oldest state held.
			for (int i=0;i<usedBufferedGameStates;i++)
			{
				if (bufferedGameStates[i].timeStamp <= interpolationTime || i == usedBufferedGameStates - 1)
				{
					// The state one slot newer than the best playback state
					gameState rhs = bufferedGameStates[Mathf.Max(i - 1, 0)];

					// The best playback state (closest to 100 ms old (default time))
					gameState lhs = bufferedGameStates[i];

					// Use the time between the two slots to determine if interpolation is necessary
					double length = rhs.timeStamp - lhs.timeStamp;
					// When i is 0, rhs equals lhs, length is 0 and t stays 0.
					float t = 0.0f;
					
					// As the time difference gets closer to 100 ms t gets closer to 1 in 
					// which case rhs is used. Example: 
					// if delta = 0.5 then lerp(lhs, rhs, 0.5) -> "the middle between lhs and rhs"
					if (length > 0.0001f)
					{
						// Example: lhs at 1.00, rhs at 1.05, playback time 1.02 gives t = 0.02 /
						// 0.05 = 0.4. Lerp and Slerp clamp t to 0..1, so a playback time older
						// than the oldest state shows that state.
						t = (float)((interpolationTime - lhs.timeStamp) / length);
					}
					
					// Interpolate between the values of the two buffered states using
					// the calculated time parameter as a percentage
					myTransform.position = Vector3.Lerp(lhs.position, rhs.position, t);
					myTransform.rotation = Quaternion.Slerp(lhs.rotation, rhs.rotation, t);
					
					break;
				}
			}
		}else if (usedBufferedGameStates > 0){
			// Use extrapolation. Here we do something really simple and just repeat the last
			// received state. You can do clever stuff with predicting what should happen.
			myTransform.position = bufferedGameStates[0].position;
			myTransform.rotation = bufferedGameStates[0].rotation;			
		}
	}	
}
