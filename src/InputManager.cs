/*
 * Project-level subclass that adds nothing to InputManagerBase.
 */
using LorvaTor;

public class InputManager : InputManagerBase { }
