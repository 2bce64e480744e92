// Stand-in for FMOD Studio's Unity integration, written from what src/ calls. It plays no sound.
using System.Collections.Generic;

namespace FMOD.Studio
{
	public class EventInstance
	{
	}
	public class ParameterInstance
	{
		public float value;

		public void setValue(float value) { this.value = value; }
	}
}

public class FMOD_StudioEventEmitter : UnityEngine.MonoBehaviour
{
	Dictionary<string, FMOD.Studio.ParameterInstance> parameters = new Dictionary<string, FMOD.Studio.ParameterInstance>();

	public void StartEvent()
	{
	}
	public FMOD.Studio.ParameterInstance getParameter(string name)
	{
		if (!parameters.ContainsKey(name))
		{
			parameters[name] = new FMOD.Studio.ParameterInstance();
		}
		return parameters[name];
	}
}
