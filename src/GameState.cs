using UnityEngine;

/// <summary>
/// Round state shared by all scripts; it lives for the whole run and is not tied to a scene.
/// </summary>
public static class GameState {
    public static int[] cars;
    public static int[] no_cars;

    public static int countWaves;   // количество волн
    public static int currentWave;  // текущая волна
    public static bool isActiveWave; // активная волн
    public static int count;

    public static float min_speed;  // минимальная скорость
    public static float max_speed; // максмальная скорость
    public static float mult_speed; // множитоль скорости
    public static float job_mult_speed; // множитель скорости 
    public static float dmin;   // растояние миже маш минимальное 
    public static float dmax;   // растояние миже маш1 максимальное

    public static int up;
    public static int down;

    public static game_control gam_control; // игровой контроллер
    public static controler control; // контроллер
    public static int score;    // очки
    public static int bonus;    // бонус 
    public static int count_car; //счет маши
    public static int true_car;  // корректные
    public static int fail_car;  // неверные
    public static int finish_count_waves; // количество завершенных волн
    public static int humans;   // люди 
    public static int id_job = -1; // работа задания
    public static int count_ambfire; // количество ambfire
    public static int count_sportcar;   // количество спорткаров
    public static float time_to_ingame; // время в игре
    public static int car_cash;     // денежные машины
    public static int collect;      // собран ресурс
    public static int count_flash;

    public static int selected_pack; 
    public static int adv;  //  реклама

    public static bool conected_gsm;
    public static bool gamepause;   //  пауза
    public static bool gameover;    // игра закончена

    /// <summary>
    /// Read from PlayerPrefs when the class first loads; SaveMoney writes it back.
    /// </summary>
    public static int money = PlayerPrefs.GetInt("money"); // деньги
    /// <summary>
    /// Audio switches are on at start and are not read from PlayerPrefs here.
    /// </summary>
    public static bool music = true;    // саунд музыкы вкл - выкл 
    public static bool sound = true;    // sound вкл - выкл


    /// <summary>
    /// Clears round counters and wave state between rounds. Money, audio switches and id_job are
    /// kept.
    /// </summary>
    public static void reset ()     // рефреш состояния игры
    {
        score = 0;
        bonus = 0;
        count_car = 0;
        true_car = 0;
        fail_car = 0;
        humans = 0;
        finish_count_waves = 0;
        count_ambfire = 0;
        count_sportcar = 0;
        car_cash = 0;
        collect = 0;
        count_flash = 0;

        countWaves = 0;
        currentWave = 0;
        isActiveWave = false;
        gamepause = false;
        gameover = false;
        count = 0;
        cars = null;
        // control must already be set, or reset fails.
        control.hide_smart_baner();
    }

    public static void SaveMoney ()
    {
        PlayerPrefs.SetInt("money", money);
    }

}
