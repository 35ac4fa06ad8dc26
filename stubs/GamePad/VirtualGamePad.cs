// Stand-in for an Xbox controller: a virtual game controller plugged into SDL in the game's own process,
// so that MonoGame's GamePad.GetState reads it like a real pad where no controller is plugged in.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Marble_Puzzle.Stubs
{
    /// <summary>
    /// The buttons of the pad, numbered as SDL maps a virtual game controller.
    /// </summary>
    public enum PadButton
    {
        A = 0,
        B = 1,
        Back = 4,
        Start = 6
    }

    public static class VirtualGamePad
    {
        const string SDL_LIBRARY = "libSDL2-2.0.so.0";
        const uint SDL_INIT_GAMECONTROLLER = 0x2000;
        const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;

        static IntPtr joystick;

        static VirtualGamePad()
        {
            // The same SDL that MonoGame loads: its own copy where it ships one, else the system's
            NativeLibrary.SetDllImportResolver(typeof(VirtualGamePad).Assembly, (name, assembly, searchPath) =>
            {
                string bundled = Path.Combine(AppContext.BaseDirectory, "runtimes",
                    RuntimeInformation.RuntimeIdentifier, "native", SDL_LIBRARY);
                return NativeLibrary.Load(File.Exists(bundled) ? bundled : SDL_LIBRARY);
            });
        }

        /// <summary>
        /// Plugs a new pad into SDL; a Game disposed shuts SDL down and unplugs it.
        /// </summary>
        public static void PlugIn()
        {
            if (SDL_InitSubSystem(SDL_INIT_GAMECONTROLLER) != 0)
                throw new InvalidOperationException(LastError());

            int deviceIndex = SDL_JoystickAttachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, 6, 15, 0);
            joystick = deviceIndex < 0 ? IntPtr.Zero : SDL_JoystickOpen(deviceIndex);
            if (joystick == IntPtr.Zero)
                throw new InvalidOperationException(LastError());
        }

        /// <summary>
        /// Holds the left stick at x, y, from -1 to 1, up positive as XNA reads it.
        /// </summary>
        public static void HoldStick(float x, float y)
        {
            SDL_JoystickSetVirtualAxis(joystick, 0, (short)(Math.Clamp(x, -1f, 1f) * short.MaxValue));
            SDL_JoystickSetVirtualAxis(joystick, 1, (short)(Math.Clamp(-y, -1f, 1f) * short.MaxValue));
            SDL_JoystickUpdate();
        }

        public static void Press(PadButton button)
        {
            SDL_JoystickSetVirtualButton(joystick, (int)button, 1);
            SDL_JoystickUpdate();
        }

        public static void Release(PadButton button)
        {
            SDL_JoystickSetVirtualButton(joystick, (int)button, 0);
            SDL_JoystickUpdate();
        }

        [DllImport(SDL_LIBRARY)]
        static extern int SDL_InitSubSystem(uint flags);

        [DllImport(SDL_LIBRARY)]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        [DllImport(SDL_LIBRARY)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(SDL_LIBRARY)]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        [DllImport(SDL_LIBRARY)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [DllImport(SDL_LIBRARY)]
        static extern void SDL_JoystickUpdate();

        [DllImport(SDL_LIBRARY, EntryPoint = "SDL_GetError")]
        static extern IntPtr SDL_GetErrorPointer();

        static string LastError()
        {
            return "SDL: " + Marshal.PtrToStringUTF8(SDL_GetErrorPointer());
        }
    }
}
