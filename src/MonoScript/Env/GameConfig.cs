/*
 * Holds mutable static settings shared by all code in the process.
 */
namespace MonoScript.Env {
    public class GameConfig {
        public static float s_fphyFixedTime = 0.05f;
        public static Common.DynamicData s_globalCfg = new Common.DynamicData();
    }
}
