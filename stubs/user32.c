/* Stand-in for Windows' user32 hotkey calls, which Mono does not have: both report success.
   The build compiles it into libuser32.so, which Mono loads for "user32.dll". */
int RegisterHotKey(void *window, int id, unsigned int modifiers, unsigned int key) { return 1; }
int UnregisterHotKey(void *window, int id) { return 1; }
