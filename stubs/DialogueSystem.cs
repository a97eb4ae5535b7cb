// Stand-in for the dialogue package's namespace, which CarCameraInfoTip imports and does not use.
namespace DialogueSystem
{
}
