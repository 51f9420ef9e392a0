/*
 * Lists the notification kinds and declares the delegate signature for handlers that receive a
 * Notification.
 */
using UnityEngine;

public enum NotificationType {
    OnSpawnEnemy,
    OnSpawnMultipleEnemies,
    OnSpawnBullets,
    OnSpawnBuilding,
    OnSpeedUp,
    OnTouchedScreenAccel,
    OnTouchedScreenFire,
    OnPlayerDestroyed,
    OnPlayerReceiveDamage,
    OnPlayerHitFromBack,
    OnPlayerHitFromSide,
    OnEnemyReceiveDamage,
    OnEnemyDestroyed,
    OnIntroDone,
    OnPressedReturnToMenu,
    OnPressedPlayAgain,
    OnBoughtItem,
    OnFadeOutDone,
    OnBadgeUpdate,
    OnVideoShown,
    OnScoreLoaded,
    /// <summary>
    /// TotalNotifications follows all real kinds, so its value equals their count, 21.
    /// </summary>
    TotalNotifications
};

public delegate void OnNotificationDelegate(Notification note);
