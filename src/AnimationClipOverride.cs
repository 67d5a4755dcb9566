using UnityEngine;

public class AnimationClipOverrides : MonoBehaviour {
	
	[SerializeField] private AnimationClipOverride[] clipOverrides;
		
	// This function accepts the animator as a parameter so you can change it accordingly
	public void Init(Animator animator)
	{
		Debug.Log("Init");
		AnimatorOverrideController overrideController = new AnimatorOverrideController();
		
		// Assign current animator controller so it won't get lost
		overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
		
		// Loop through each clips defined in the UI and assign it
		foreach(var clipOverride in clipOverrides)
		{
			overrideController[clipOverride.clipNamed] = clipOverride.overrideWith;
		}
		
		// Apply the "new" animator controller
		animator.runtimeAnimatorController = overrideController;
	}
	
	[System.Serializable]
	private class AnimationClipOverride
	{
		public string clipNamed = string.Empty;
		public AnimationClip overrideWith = new AnimationClip();
	}
}
