-- Activation server schema of the MelriZo Studio Provisioning Utility (MySQL / MariaDB).
-- It holds no key: activation and master keys are issued by MelriZo support.

CREATE TABLE IF NOT EXISTS activation_keys (
    key_value       VARCHAR(64)  NOT NULL PRIMARY KEY,
    serial_number   VARCHAR(64)  NOT NULL,
    aws_access_key  VARCHAR(128) NOT NULL,
    aws_secret_key  VARCHAR(128) NOT NULL,
    aws_region      VARCHAR(32)  NOT NULL,
    aws_bucket      VARCHAR(128) NOT NULL,
    db_host         VARCHAR(255) NOT NULL,
    db_port         INT          NOT NULL,
    db_name         VARCHAR(64)  NOT NULL,
    db_username     VARCHAR(64)  NOT NULL,
    db_password     VARCHAR(128) NOT NULL,
    is_used         TINYINT(1)   NOT NULL DEFAULT 0,
    used_at         DATETIME     NULL,
    dotnet_version  VARCHAR(32)  NULL
);

CREATE TABLE IF NOT EXISTS master_keys (
    key_value  VARCHAR(64) NOT NULL PRIMARY KEY,
    is_active  TINYINT(1)  NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS software_versions (
    id               INT          NOT NULL AUTO_INCREMENT PRIMARY KEY,
    version          VARCHAR(32)  NOT NULL,
    install_path     VARCHAR(260) NOT NULL,
    release_notes    TEXT         NULL,
    sha256           CHAR(64)     NOT NULL,
    executable_name  VARCHAR(128) NOT NULL,
    s3_key           VARCHAR(512) NOT NULL,
    is_active        TINYINT(1)   NOT NULL DEFAULT 0,
    released_at      DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP
);
